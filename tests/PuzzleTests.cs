/*
 * Plays the puzzle through tray and slot taps and checks placement, judging, row layout, free
 * letters and the Remove button. A tapped tile fills the first empty box, and tapping a placed
 * slot sends the tile back. A board filled with wrong letters shows the wrong marker and plays a
 * sound. Clearing the wrong slots and spelling the answer advances QuestionNumber, the level label
 * and LevelsCompleted together. A decoy placed in the box its letter belongs to takes over from
 * the matching tray tile, which becomes the decoy.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : GameTest
{
    [Fact]
    public void TilesFillBoxesGoBackAndTheAnswerIsJudged()
    {
        Launch();
        string answer = Answer(1);
        int firstEmpty = Spelled().IndexOf('_');

        // IsDecoy is the tile filter here, so the first usable decoy goes into the first empty
        // box.
        TapTile(IsDecoy);
        string placed = Spelled();
        Assert.NotEqual('_', placed[firstEmpty]);

        // Slots are addressed through TextGrid1 by sibling index, so these taps assume that level
        // 1's boxes sit in row 1.
        Do("tap TextGrid1/" + Slots()[firstEmpty].transform.GetSiblingIndex(), "wait 0.5");
        Assert.Equal('_', Spelled()[firstEmpty]);

        // Filling every remaining box with decoys guarantees that the answer is wrong.
        while (Spelled().Contains('_'))
        {
            TapTile(IsDecoy);
        }
        Assert.True(AnalyzeInitialize.wrong.activeSelf);
        Assert.Contains("[sound] WrongAnswer", Printed);

        // The indexed Where compares each slot's name with the answer letter at the same position.
        // Only the mismatched slots are tapped back, and that clears the wrong marker.
        foreach (GameObject wrong in Slots().Where((s, i) => s.name != answer[i].ToString()))
        {
            Do("tap TextGrid1/" + wrong.transform.GetSiblingIndex(), "wait 0.5");
        }
        Assert.False(AnalyzeInitialize.wrong.activeSelf);
        Spell(answer);

        Assert.Equal(2, PlayerPrefs.GetInt("QuestionNumber"));
        Assert.Equal("2", Label("LevelText"));
        Assert.Equal("2", LevelCreator_UGUI.LevelsCompleted);
    }

    [Fact]
    public void AWordThatStartsARowLeavesRoomForTheNext()
    {
        // JACK IN THE BOX: THE does not fit beside JACK IN, so it starts row 2, and BOX follows it.
        PlayerPrefs.SetInt("QuestionNumber", 13);
        Launch();

        // Row 2 holding 7 children and row 3 holding none shows that BOX is placed on the row THE
        // opened.
        Assert.Equal(7, GameObject.Find("TextGrid2").transform.childCount);
        Assert.Equal(0, GameObject.Find("TextGrid3").transform.childCount);
    }

    static int UsableDecoys()
    {
        return Tiles().Count(t => IsDecoy(t) && t.GetComponent<Button>().interactable);
    }

    [Fact]
    public void RemoveTakesAllDecoysButThreeThenTheRest()
    {
        Launch();

        // The first Remove disables every decoy but three, for 50 (500 to 450). The second
        // disables the rest for another 50 and leaves the button unpressable.
        Do("tap RemoveLetter", "wait 0.5");
        Assert.Equal(3, UsableDecoys());
        Assert.Equal("450", Label("DiamondText"));

        Do("tap RemoveLetter", "wait 0.5");
        Assert.Equal(0, UsableDecoys());
        Assert.False(Pressable("RemoveLetter"));
        Assert.Equal("400", Label("DiamondText"));
    }

    [Fact]
    public void EarlyLevelsStartWithFreeLetters()
    {
        // Level 3 starts with exactly three boxes filled, each holding the answer's letter, and no
        // diamonds are charged for them.
        PlayerPrefs.SetInt("QuestionNumber", 3);
        Launch();

        string answer = Answer(3);
        string spelled = Spelled();
        Assert.Equal(3, spelled.Count(c => c != '_'));
        Assert.All(Enumerable.Range(0, answer.Length).Where(i => spelled[i] != '_'), i => Assert.Equal(answer[i], spelled[i]));
        Assert.Equal("500", Label("DiamondText"));
    }

    [Fact]
    public void DecoyInItsRightBoxAfterTheSpaceTakesTheMark()
    {
        // HOT DOG starts with H, O and T placed; decoys are random, so relaunch until a D or an O
        // is one.
        PlayerPrefs.SetInt("QuestionNumber", 5);
        Launch();
        GameObject decoy;
        // Restart relaunches with the same preferences until the decoys include a D or an O. The
        // loop has no limit.
        while ((decoy = Tiles().FirstOrDefault(t => IsDecoy(t) && (t.name == "D" || t.name == "O"))) == null)
        {
            Restart();
        }
        // The boxes of HOTDOG are indexed 0 to 5, and with HOT placed the next empty box is D's at
        // 3. A decoy D lands there directly, but a decoy O needs the real D placed first so that
        // it reaches index 4.
        if (decoy.name == "O")
        {
            TapTile(t => t.name == "D" && !IsDecoy(t));
        }
        GameObject marked = Tiles().First(t => t.name == decoy.name && !IsDecoy(t));
        TapTile(t => t == decoy);

        Assert.False(IsDecoy(decoy));
        Assert.True(IsDecoy(marked));
        Do("tap RemoveLetter", "wait 0.5");
        // IndexOf from index 3 gives 3 for D and 4 for O, the box the former decoy must still
        // occupy after Remove.
        Assert.Equal("HOTDOG".IndexOf(decoy.name, 3), Slots().IndexOf(decoy));
    }
}
