/*
 * Opens the level gallery and reads each button's LevelNo text in child order. The tests check the
 * numbering, how the buttons are renumbered and moved when the list is dragged, which level a
 * tapped button builds, and launching with QuestionNumber beyond the levels.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GalleryTests : GameTest
{
    static string[] Numbers()
    {
        // The numbers come back in sibling order, not screen order, which is why the drag checks
        // compare the positions of children separately.
        return GameObject.Find("LevelButtonGrid").transform.Cast<Transform>()
            .Select(b => b.FindChild("LevelNo").GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void GalleryShowsNumberedButtonsThatWrapWhenDragged()
    {
        Launch();
        Do("tap Gallery", "wait 1");
        string[] numbers = Numbers();
        int n = numbers.Length;
        Assert.Equal(Enumerable.Range(1, n).Select(i => i.ToString()), numbers);

        // After a drag of 100 the first four children read n+1 to n+4, so the buttons are reused
        // with new numbers, and child 0 now sits below the last child.
        Do("drag 100");
        Transform list = GameObject.Find("LevelButtonGrid").transform;
        Assert.Equal(new[] { n + 1, n + 2, n + 3, n + 4 }.Select(i => i.ToString()), Numbers().Take(4));
        Assert.True(list.GetChild(0).position.y < list.GetChild(n - 1).position.y);

        Do("drag -100");
        Assert.Equal(new[] { "1", "2", "3", "4" }, Numbers().Take(4));
        Assert.True(list.GetChild(0).position.y > list.GetChild(4).position.y);
    }

    [Fact]
    public void ChosenLevelIsBuilt()
    {
        Launch();
        // Button child 2 is the third button, so the level built is level 3. Answer takes the
        // 1-based level.
        Do("tap Gallery", "wait 1", "tap LevelButtonGrid/2", "wait 3");

        Assert.Equal(Answer(3).Length, Slots().Count);
        Assert.Equal("3", Label("LevelText"));
    }

    [Fact]
    public void WithEveryAnswerSolvedTheGameStillLaunchesAndLevelsCanBeChosen()
    {
        // With QuestionNumber at 40, the launch shows level 31 with no slots and the wrong marker
        // off, and Play only shows LastLevelNotification.
        PlayerPrefs.SetInt("QuestionNumber", 40);
        Launch();

        Assert.Equal("1", Numbers()[0]);
        Assert.Equal("500", Label("DiamondText"));
        Assert.Equal("31", Label("LevelText"));
        Assert.Empty(Slots());
        Assert.False(AnalyzeInitialize.wrong.activeSelf);

        Do("tap Play", "wait 1");
        Assert.Equal(1, Scale("LastLevelNotification"));

        Do("wait 3", "tap Home", "wait 1", "tap Gallery", "wait 1", "tap LevelButtonGrid/1", "wait 3");
        Assert.Equal(4, Slots().Count);
        // Sorting the letters of every non-decoy tile, placed or still in the tray, must spell
        // EFIR.
        Assert.Equal("EFIR", string.Concat(Slots().Concat(Tiles()).Where(t => t.tag == "Letter" && !IsDecoy(t)).Select(t => t.name).OrderBy(c => c)));
    }
}
