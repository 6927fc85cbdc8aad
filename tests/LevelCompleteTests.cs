/*
 * Solves levels through Spell and checks the completion window, the payout, the notification shown
 * when Remove can't be paid for, and an analytics event. Starting from 500, a first solve pays 5
 * and leaves 505.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelCompleteTests : GameTest
{
    [Fact]
    public void SolvedLevelOpensTheWindowPaysAndNextBuildsLevelTwo()
    {
        Launch();
        Spell(Answer(1));

        Assert.Equal(1, Scale("LevelTransitionWindow"));
        Assert.Equal("EXCELLENT!", Label("LevelCompletionText"));
        Assert.Equal("505", Label("DiamondText"));

        Do("tap Next", "wait 3");

        Assert.Equal(0, Scale("LevelTransitionWindow"));
        Assert.Equal(Answer(2).Length, Slots().Count);
        Assert.Equal("FIRE1", GameObject.Find("1").GetComponent<RawImage>().texture.name);
        Assert.Equal("2", Label("LevelText"));
    }

    [Fact]
    public void LevelSolvedAgainPaysNothing()
    {
        Launch();
        Spell(Answer(1));
        // Gallery button 0 replays level 1, and solving it again leaves the balance at 505, so a
        // repeat solve pays nothing.
        Do("tap Next", "wait 3", "tap Home", "wait 1", "tap Gallery", "wait 1", "tap LevelButtonGrid/0", "wait 3");
        Assert.Equal("1", Label("LevelText"));

        Spell(Answer(1));

        Assert.Equal(1, Scale("LevelTransitionWindow"));
        Assert.Equal("EXCELLENT!", Label("LevelCompletionText"));
        Assert.Equal("505", Label("DiamondText"));
    }

    [Fact]
    public void NotificationShowsThenHides()
    {
        // A balance of 40 is short of Remove's price of 50, so the notification shows and is
        // hidden within 3 seconds. No tile is disabled and no diamonds are taken.
        PlayerPrefs.SetInt("Diamonds", 40);
        Launch();
        int usable = Tiles().Count(t => t.GetComponent<Button>().interactable);

        Do("tap RemoveLetter", "wait 0.6");
        Assert.Equal(1, Scale("DiamondNotification"));

        Do("wait 3");
        Assert.Equal(0, Scale("DiamondNotification"));
        Assert.Equal(usable, Tiles().Count(t => t.GetComponent<Button>().interactable));
        Assert.Equal("40", Label("DiamondText"));
    }

    [Fact]
    public void ReachingLevelTenLogsTheAnalyticsEvent()
    {
        // Starting at level 9 and solving it must log an untimed event with id "0-10".
        PlayerPrefs.SetInt("QuestionNumber", 9);
        Launch();

        Spell(Answer(9));

        Assert.Contains(ByteFlurry.Events, e => e.Id == "0-10" && !e.Timed);
    }
}
