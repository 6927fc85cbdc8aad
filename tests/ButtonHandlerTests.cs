/*
 * Taps the main-screen buttons by name and checks canvas alphas, the banner, the diamond label and
 * the settings icon. Fresh preferences start the balance at 500, so each expected label value
 * shows what an action cost.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ButtonHandlerTests : GameTest
{
    [Fact]
    public void PlayShowsTheGameAndTheBanner()
    {
        Launch();
        Do("tap Play", "wait 1");

        Assert.Equal(1, GameObject.Find("Canvas").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0, GameObject.Find("MenuCanvas").GetComponent<CanvasGroup>().alpha);
        Assert.True(LevelCreator_UGUI.Adbanner.IsVisible);
    }

    [Fact]
    public void PaidRevealPlacesTheRightLetterInTheFirstWrongBox()
    {
        Launch();
        string answer = Answer(1);
        // The first '_' is the first empty box, and the paid reveal is expected to put the
        // answer's letter there. It costs 40, so the label goes from 500 to 460.
        int firstWrong = Spelled().IndexOf('_');

        Do("tap RevealLetter", "wait 1");

        Assert.Equal(answer[firstWrong], Spelled()[firstWrong]);
        Assert.Equal("460", Label("DiamondText"));
    }

    [Fact]
    public void RevealWithoutDiamondsOnlyNotifies()
    {
        // A balance of 30 is below the reveal's price of 40, so the tap only pops the diamond
        // notification. The spelling and the balance stay as they were.
        PlayerPrefs.SetInt("Diamonds", 30);
        Launch();
        string before = Spelled();

        Do("tap RevealLetter", "wait 0.6");

        Assert.Equal(1, Scale("DiamondNotification"));
        Do("wait 1");
        Assert.Equal(before, Spelled());
        Assert.Equal("30", Label("DiamondText"));
    }

    [Fact]
    public void SettingsOpensThenCloses()
    {
        Launch();
        Image icon = GameObject.Find("SettingIconBG").GetComponent<Image>();

        // Each tap waits 2 seconds for the panel's animation, and the icon sprite switches between
        // HintsClose and SettingIcon.
        Do("tap Settings", "wait 2");
        Assert.Equal("HintsClose", icon.sprite.name);
        Assert.True(GameObject.Find("SettingsBG").GetComponent<Animator>().GetBool("isSettings"));

        Do("tap Settings", "wait 2");
        Assert.Equal("SettingIcon", icon.sprite.name);
        Assert.False(GameObject.Find("SettingsBG").GetComponent<Animator>().GetBool("isSettings"));

        // Play closes the open panel itself; after Home, one tap opens it again.
        Do("tap Settings", "wait 2", "tap Play", "wait 2");
        Assert.Equal("SettingIcon", icon.sprite.name);
        Do("tap Home", "wait 2", "tap Settings", "wait 2");
        Assert.Equal("HintsClose", icon.sprite.name);
    }
}
