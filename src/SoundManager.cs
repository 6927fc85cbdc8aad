/*
 * Plays a one-shot clip chosen by a name string passed to PlaySound; the clips are assigned in the
 * inspector. Each case that plays uses AudioSource.PlayClipAtPoint at the world origin at full
 * volume, which makes a temporary source rather than using SoundSource. Names such as Back, Home
 * or the Buy entries match a case that plays nothing, and any unknown name falls to default and is
 * ignored as well.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
	public AudioClip buttonClickSound;
	public AudioClip letterClickSound;
	public AudioClip letterDisabledSound;
	public AudioClip PlayButtonSound;
	public AudioClip picZoomSound;
	public AudioClip DiamondScoreSound;
	public AudioClip ExcellentSound;
	public AudioClip NextButtonSound;
	public AudioClip InnerMenuButton;
	public AudioClip WrongAnswerSound;

	/// <summary>
	/// Filled in Awake from this object's own AudioSource, which replaces any inspector value.
	/// PlaySound never uses it.
	/// </summary>
	public AudioSource SoundSource;

	static Dictionary<string,int> re;
	void Awake()
	{
		SoundSource=gameObject.GetComponent<AudioSource>();
	}

	/// <summary>
	/// Names must match exactly, including case. For example, "Pic" plays the zoom clip, but
	/// "PicsZoom" plays nothing.
	/// </summary>
	public void PlaySound(string buttonName)
	{
		switch(buttonName)
		{
		case "Button":
			AudioSource.PlayClipAtPoint(buttonClickSound, Vector3.zero,1);
			break;
		case "Letter":
			AudioSource.PlayClipAtPoint(letterClickSound, Vector3.zero,1);
			break;
		case "LetterDisabled":
			AudioSource.PlayClipAtPoint(letterDisabledSound, Vector3.zero, 1);
			break;
		case "Play":
			AudioSource.PlayClipAtPoint(PlayButtonSound,Vector3.zero,1);
			break;
		case "DiamondsInst":
			break;
		case "Excellent":
			AudioSource.PlayClipAtPoint(ExcellentSound,Vector3.zero,1);
			break;
		case "DiamondsScore":
			AudioSource.PlayClipAtPoint(DiamondScoreSound,Vector3.zero,1);
			break;
		case "NextButton":
			AudioSource.PlayClipAtPoint(NextButtonSound,Vector3.zero,1);
			break;
		case "LetterInst":
			break;
		case "InnerButton":
			AudioSource.PlayClipAtPoint(InnerMenuButton,Vector3.zero,1);
			break;
		case "WrongAnswer":
			AudioSource.PlayClipAtPoint(WrongAnswerSound,Vector3.zero,1);
			break;
		case "Back":
			break;
		case "Home":
			break;
		case "Settings":
			break;
		case "Reset":
			break;
		case "ResetOK":
			break;
		case "Pic":
			AudioSource.PlayClipAtPoint(picZoomSound,Vector3.zero,1);
			break;
		case "PicsZoom":
			break;
		case"RemoveAds":
			break;
		case "Buy1000":
			break;
		case "Buy5000":
			break;
		case "Buy10000":
			break;
		case "FreeDiamonds":
			break;
		case "Next":
			break;
		case "MoreGames":
			break;
		default:
			break;
		}

	}
}
