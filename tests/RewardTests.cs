/*
 * Seeds the last-played date and the streak start as days before today, then launches and checks
 * which daily claim button is pressable, the payouts, the reminder notifications and the rewarded
 * video. Restart rereads the preferences, which shows whether a claim was kept.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
    static void LastPlayed(int daysAgo, int streakStartedDaysAgo)
    {
        // Both dates are today's midnight minus a number of days, stored as DateTime.ToBinary
        // values written as strings.
        PlayerPrefs.SetString("LastPlayedDate", DateTime.Now.Date.AddDays(-daysAgo).ToBinary().ToString());
        PlayerPrefs.SetString("FirstOfSevenDate", DateTime.Now.Date.AddDays(-streakStartedDaysAgo).ToBinary().ToString());
    }

    [Fact]
    public void FirstDayOffersDayOneAndSchedulesReminders()
    {
        Launch();
        Assert.True(Pressable("ClaimDay1"));
        // A fresh launch queues three reminders at one, two and three days out (86400 seconds per
        // day).
        Assert.Equal(new[] { 86400, 172800, 259200 }, AndroidNotificationManager.instance.Pending.Select(n => n.Seconds));

        Do("tap ClaimDay1");

        // Day 1 pays 200, taking 500 to 700, and its button is then disabled.
        Assert.Equal("700", Label("DiamondText"));
        Assert.False(Pressable("ClaimDay1"));
        Assert.Contains("[toast] Congrats!You Got 200 Diamonds,Enjoy!", Printed);
    }

    [Fact]
    public void NextDayOffersDayTwo()
    {
        LastPlayed(1, 1);
        Launch();

        Assert.True(Pressable("ClaimDay2"));
        Assert.False(Pressable("ClaimDay1"));
    }

    [Fact]
    public void TwoDaysAwayStartsANewStreakWithDayOneClaimableAgain()
    {
        // Three days since the last play starts a new streak, and the claim made after it is still
        // recorded after Restart.
        LastPlayed(3, 3);
        PlayerPrefs.SetInt("ClaimDay1", 0);
        Launch();
        Assert.True(Pressable("ClaimDay1"));

        Do("tap ClaimDay1");
        Restart();
        Assert.False(Pressable("ClaimDay1"));
    }

    [Fact]
    public void AWeekAfterTheStreakBeganANewOneStarts()
    {
        // A streak that began 7 days ago starts over at Day 1, not Day 2, and a one-day reminder
        // is printed.
        LastPlayed(1, 7);
        for (int day = 1; day <= 7; day++)
        {
            PlayerPrefs.SetInt("ClaimDay" + day, 0);
        }
        Launch();

        Assert.True(Pressable("ClaimDay1"));
        Assert.False(Pressable("ClaimDay2"));
        Assert.Contains("[notification] in 86400s", Printed);
    }

    [Fact]
    public void FinishedVideoPaysAndNoZoneMeansNoOffer()
    {
        Launch();
        Do("tap FreeDiamonds");
        // A finished video pays 160 (500 to 660). With an empty rewarded zone id, the next tap
        // pays nothing and prints the no-offers toast.
        Assert.Equal("660", Label("DiamondText"));
        Assert.Contains("[toast] You Got 160 diamonds For Watching The Video!", Printed);

        AdsManager.Instance.AndroidRewardedVideoZoneId_UnityAds = string.Empty;
        Do("tap FreeDiamonds");
        Assert.Equal("660", Label("DiamondText"));
        Assert.Contains("[toast] Oops! No Offers Available! Try Again Later!", Printed);
    }
}
