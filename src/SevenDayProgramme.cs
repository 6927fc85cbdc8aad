/*
 * Runs a seven-day daily-reward streak kept in PlayerPrefs and enables the right ClaimDayN button
 * when the scene starts. Dates are stored as DateTime.ToBinary strings, and each date getter
 * writes today's date when its key is missing. Start first resets the streak if needed, then
 * enables today's unclaimed button, updates the stored dates and ends in ScheduleNotification.
 * ScheduleNotification sets the Android reminders only while IsNotifScheduled is false. Awake must
 * run before GetInstance is used, because it fills the static Instance. AlrilioCode keeps a
 * separate streak under its own keys.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SevenDayProgramme : MonoBehaviour 
{
	/// <summary>
	/// Diamonds added per claim; also shown in the reminder text and the claim toast.
	/// </summary>
	private const int diamondsToRewardDaily=200;

	/// <summary>
	/// Set in Awake, so GetInstance returns null until an instance has awoken; if several instances
	/// awake, the last one wins.
	/// </summary>
	static SevenDayProgramme Instance;
	SevenDayProgramme(){

	}
	DateTime lastPlayedDate;
	public DateTime LastPlayedDate{
		get{
			// When the key is missing, the getter stores today's date, so the first launch sees a
			// gap of 0 days.
			if(PlayerPrefs.HasKey("LastPlayedDate"))
			{
					lastPlayedDate=DateTime.FromBinary(Convert.ToInt64((PlayerPrefs.GetString("LastPlayedDate"))));
					return this.lastPlayedDate;
			}
				lastPlayedDate=DateTime.Now.Date;
				PlayerPrefs.SetString("LastPlayedDate",lastPlayedDate.ToBinary().ToString());
				return this.lastPlayedDate;
		}
			set{
				lastPlayedDate=value;
				PlayerPrefs.SetString("LastPlayedDate",lastPlayedDate.ToBinary().ToString());
			}
	}

	DateTime firstOfSeven;
	public DateTime FirstOfSeven{
		get{
			if(PlayerPrefs.HasKey("FirstOfSevenDate"))
			{
				firstOfSeven=DateTime.FromBinary(Convert.ToInt64((PlayerPrefs.GetString("FirstOfSevenDate"))));
				return this.firstOfSeven;
			}
				firstOfSeven=DateTime.Now.Date;
				PlayerPrefs.SetString("FirstOfSevenDate",firstOfSeven.ToBinary().ToString());
				return this.firstOfSeven;
		}
			set{
				firstOfSeven=value;
				PlayerPrefs.SetString("FirstOfSevenDate",firstOfSeven.ToBinary().ToString());
			}
	}

	bool notifScheduled;
	/// <summary>
	/// PlayerPrefs has no bool type, so the flag is stored as the float 0 or 1; any nonzero value
	/// reads as true.
	/// </summary>
	public bool IsNotifScheduled{
		get{
			if(PlayerPrefs.HasKey("NotifScheduled"))
			{
					notifScheduled=PlayerPrefs.GetFloat("NotifScheduled")==0?false:true;
					return this.notifScheduled;
			}
				notifScheduled=false;
				PlayerPrefs.SetFloat("NotifScheduled",notifScheduled==false?0:1);
				return this.notifScheduled;
		}
			set{
				notifScheduled=value;
				PlayerPrefs.SetFloat("NotifScheduled",notifScheduled==false?0:1);
			}
	}

	public static SevenDayProgramme GetInstance()
	{
		return Instance;
	}

	void Awake()
	{
		Instance=this;
	}
	void Start()
	{

		// Taking .Date drops the time of day, so Days counts calendar days: 23:59 yesterday
		// against 00:01 today gives 1.
		DateTime currentDate=DateTime.Now.Date;
		// A streak runs seven days, ClaimDay1 to ClaimDay7. From its eighth day on, or after two or
		// more days away, a new streak begins today, and none of its days is claimed yet.
		if(currentDate.Subtract(FirstOfSeven).Days>6 || currentDate.Subtract(LastPlayedDate).Days>1)
		{
			FirstOfSeven=currentDate;
			for(int day=1;day<=7;day++)
			{
				PlayerPrefs.DeleteKey("ClaimDay"+day);
			}
		}
		// Days since the streak began, 0 to 6 by now, so this always runs.
		if(currentDate.Subtract(FirstOfSeven).Days<8)
		{
			if(currentDate.Subtract(LastPlayedDate).Days==1)
			{
				Debug.Log("currentDate.Subtract(LastPlayedDate).Days - "+currentDate.Subtract(LastPlayedDate).Days);
				Debug.Log(currentDate.Subtract(FirstOfSeven).Days+"Day(s) Played Consecutively ");
				// The button number is the days since the streak start plus one. If the streak
				// began 3 days ago, ClaimDay4 is enabled. After a reset with the last play
				// yesterday, the number is 0+1, so ClaimDay1.
				if(isRewardClaimed(currentDate.Subtract(FirstOfSeven).Days+1)==false)
				{
					// Find matches by exact name and skips inactive objects, so the buttons must
					// be active and named ClaimDay1 to ClaimDay7.
					GameObject.Find("ClaimDay"+(currentDate.Subtract(FirstOfSeven).Days+1)).GetComponent<Button>().interactable=true;
				}
				// Clearing the flag lets the ScheduleNotification call below replace the old
				// reminders with a fresh set counted from today.
				IsNotifScheduled=false;
				LastPlayedDate=currentDate;
			}
			else if(currentDate.Subtract(LastPlayedDate).Days<1 && FirstOfSeven==currentDate)
			{
				// This branch is reached on the day the streak starts, such as the first launch.
				// The flag is not cleared here, so reminders already set that day are kept.
				Debug.Log("currentDate.Subtract(LastPlayedDate).Days - "+currentDate.Subtract(LastPlayedDate).Days);
				Debug.Log("<<<<<<<<<<<<<<<<<<<<First Day Of Playing>>>>>>>>>>>>>>>>>>>");
				if(isRewardClaimed(1)==false)
				{
					GameObject.Find("ClaimDay1").GetComponent<Button>().interactable=true;
				}
				LastPlayedDate=currentDate;
				FirstOfSeven=currentDate;
			}
			else if(currentDate.Subtract(LastPlayedDate).Days>1)
			{
				// After a gap of two or more days, the reset above has already moved FirstOfSeven
				// to today, but LastPlayedDate is still old. That makes this the branch that
				// enables ClaimDay1.
				Debug.Log("currentDate.Subtract(LastPlayedDate).Days - "+currentDate.Subtract(LastPlayedDate).Days);
				Debug.Log("Return After More Than One Day Of Inactivity");
				if(isRewardClaimed(1)==false)
				{
					GameObject.Find("ClaimDay1").GetComponent<Button>().interactable=true;
				}
				LastPlayedDate=currentDate;
				FirstOfSeven=currentDate;
				IsNotifScheduled=false;
			}

			// A replay later on the same day, in the middle of a streak, matches no branch above
			// and only reaches this call. The flag then stops the reminders from being set again.
			ScheduleNotification("Guess Master!",diamondsToRewardDaily);
		}
	}

	void ScheduleNotification(string title,int diamonds)
	{
		if(IsNotifScheduled==false)
		{
			Debug.Log("<<<<<<<<<<<<<<<<<<<<Notification Scheduled Once>>>>>>>>>>>>>>>>>>>");
			// Cancelling first stops repeated calls from stacking reminders. The delays are in
			// seconds: 86400, 172800 and 259200, which is one, two and three days.
			AndroidNotificationManager.instance.CancelAllLocalNotifications();
			AndroidNotificationManager.instance.ScheduleLocalNotification(title, "Play The Guessing Game now and get "+diamonds+" diamonds for FREE!", 24*60*60);
			AndroidNotificationManager.instance.ScheduleLocalNotification(title, "Play  The Guessing Game now and Claim Your Rewards", 2*24*60*60);
			AndroidNotificationManager.instance.ScheduleLocalNotification(title, "Play  The Guessing Game now and  Claim Your Rewards", 3*24*60*60);
			IsNotifScheduled=true;
		}
	}

	public void ClaimButtonOnClick(GameObject obj)
	{
		LevelCreator_UGUI.DiamondsWithPlayer+=diamondsToRewardDaily;
		// The key is the button's object name, for example ClaimDay3. isRewardClaimed only checks
		// whether the key exists, so the stored 0 does not matter.
		PlayerPrefs.SetInt(obj.gameObject.name,0);
		obj.GetComponent<Button>().interactable=false;
		// Claiming also counts as playing today, which keeps tomorrow's Start on the Days==1 path.
		LastPlayedDate=DateTime.Now.Date;
		AndroidToast.ShowToastNotification("Congrats!You Got "+diamondsToRewardDaily+" Diamonds,Enjoy!");
	}

	/// <summary>
	/// A day counts as claimed only if its ClaimDay key exists. Start deletes these keys when a new
	/// streak begins.
	/// </summary>
	public bool isRewardClaimed(int day)
	{
		if(PlayerPrefs.HasKey("ClaimDay"+day))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Uses the keys LastPlayed, FirstOfSeven and DaysRewarded, not the ones behind the properties
	/// above. Everything between the two activity-indicator calls runs inside them.
	/// </summary>
	void AlrilioCode()
	{
		Handheld.StartActivityIndicator();
		IOSNotificationController.instance.RequestNotificationPermissions ();

		DateTime currentDate=DateTime.Now.Date;
		DateTime lastPlayedDate=currentDate;
		DateTime firstOfSeven=currentDate;
		int totalDaysRewarded=PlayerPrefs.GetInt("DaysRewarded",0);
		// GetString returns an empty string for a missing key, so an empty value is treated as the
		// first login.
		if(PlayerPrefs.GetString("LastPlayed")!=string.Empty)
		{
			lastPlayedDate=DateTime.FromBinary(Convert.ToInt64((PlayerPrefs.GetString("LastPlayed"))));
			if(PlayerPrefs.GetString("FirstOfSeven")!=string.Empty)
			{
				firstOfSeven=DateTime.FromBinary(Convert.ToInt64((PlayerPrefs.GetString("FirstOfSeven"))));
			}

			TimeSpan timeSpan=currentDate.Subtract(firstOfSeven);

			//if less than a week passed since first login
			if(timeSpan.Days<8)
			{
				//if the last day played and current day are consecutive increase total days rewarded
				timeSpan=currentDate.Subtract(lastPlayedDate);
				// The check 7-totalDaysRewarded>=0 passes while at most 7 days have been rewarded:
				// 7 passes and 8 fails.
				if(timeSpan.Days==1 && 7-totalDaysRewarded>=0)
				{
					AndroidMessage.Create("Welcome back!", "Today's a good day for a word hunt. Here's 10 hints for the road!", "Take it");
					AndroidNotificationManager.instance.CancelAllLocalNotifications();
					AndroidNotificationManager.instance.ScheduleLocalNotification("Word Up", "Play TWG now and get 50 hints for free!", 24*60*60);
					PlayerPrefs.SetInt("DaysRewarded",totalDaysRewarded+1);
				}
				else if(timeSpan.Days>1 && 7-totalDaysRewarded>=0)// if more than a day passed since last login reset streak
				{
					PlayerPrefs.SetString("FirstOfSeven",DateTime.Now.Date.ToBinary().ToString());
					AndroidNotificationManager.instance.CancelAllLocalNotifications();
					AndroidNotificationManager.instance.ScheduleLocalNotification("Word Up", "Play TWG now and get 50 hints for free!", 24*60*60);
				}
				else if(7-totalDaysRewarded>=0)
				{
					AndroidNotificationManager.instance.CancelAllLocalNotifications();
					AndroidNotificationManager.instance.ScheduleLocalNotification("Word Up", "Play TWG now and get 50 hints for free!", 24*60*60);
				}
			}
			else if(totalDaysRewarded<8)//if more than a week has passed since the streak began
			{
				PlayerPrefs.SetString("FirstOfSeven",DateTime.Now.Date.ToBinary().ToString());
				AndroidNotificationManager.instance.CancelAllLocalNotifications();
				AndroidNotificationManager.instance.ScheduleLocalNotification("Word Up", "Play TWG now and get 50 hints for free!", 24*60*60);
			}
		}
		else// this is the first login
		{
			AndroidNotificationManager.instance.CancelAllLocalNotifications();
			AndroidNotificationManager.instance.ScheduleLocalNotification("Word Up", "Play TWG now and get 50 hints for free!", 24*60*60);
		}
		//record this playing day as the last played date
		PlayerPrefs.SetString("LastPlayed",DateTime.Now.Date.ToBinary().ToString());

		Handheld.StopActivityIndicator();
	}
}
