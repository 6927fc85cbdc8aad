/*
 * Checks what a launch leaves on screen: level 1 built with its tray, the starting labels, the
 * first-launch tutorial, and progress kept across Restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LaterLaunchBuildsTheFirstLevel()
    {
        Launch();

        Assert.Equal(Answer(1).Length, Slots().Count);
        // With fresh preferences, the tray under Letters(Grid) holds 14 children for level 1.
        Assert.Equal(14, GameObject.Find("Letters(Grid)").transform.childCount);
        // The answer's tiles are in the tray or already placed by a free reveal.
        string answerTiles = string.Concat(Tiles().Concat(Slots().Where(s => s.tag == "Letter"))
            .Where(t => !IsDecoy(t)).Select(t => t.name).OrderBy(c => c));
        Assert.Equal(string.Concat(Answer(1).OrderBy(c => c)), answerTiles);
        Assert.Equal("1", Label("LevelText"));
        Assert.Equal("500", Label("DiamondText"));
    }

    [Fact]
    public void FirstLaunchTutorialEndsInAPlayableLevel()
    {
        // isFirstLaunch is left unset here, so no hint and no tiles appear before Play. The
        // 15-second wait covers the tutorial, and afterwards the key exists, so Restart builds
        // level 1 directly.
        Launch(tutorialSeen: false);
        Assert.Null(GameObject.Find("Hint"));
        Assert.Empty(Tiles());

        Do("tap Play", "wait 15");

        Assert.NotNull(GameObject.Find("Hint"));
        Assert.NotNull(GameObject.Find("Facebook"));
        Assert.True(PlayerPrefs.HasKey("isFirstLaunch"));
        Assert.Equal(Answer(1).Length, Slots().Count);
        Assert.NotEmpty(Tiles());

        Restart();
        Assert.Equal(Answer(1).Length, Slots().Count);
        Assert.NotEmpty(Tiles());
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        Launch();
        Spell(Answer(1));
        Do("tap Next", "wait 3");

        // Restart rereads the saved preferences, so level 2 and the 505 balance must come back
        // from the file.
        Restart();

        Assert.Equal("2", Label("LevelText"));
        Assert.Equal("505", Label("DiamondText"));
        Assert.Equal("2", LevelCreator_UGUI.LevelsCompleted);
        Assert.Equal(Answer(2).Length, Slots().Count);
    }
}
