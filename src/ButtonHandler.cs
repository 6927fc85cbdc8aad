using UnityEngine;
using DG.Tweening;

/// <summary>
/// Holds the settings button's parts for TweenerClass.SettingsEffect, and the clicks that need code
/// of their own: Play, the paid reveal, settings, closing the zoomed picture and the gallery's back
/// button.
/// </summary>
public class ButtonHandler : MonoBehaviour
{
    public GameObject bigGear, smallGear, settingIconBG, settingsBG;
    public Sprite HintsCloseSprite, settingIconBGSprite;

    TweenerClass tweenerOBJ;

    void Awake()
    {
        tweenerOBJ = GameObject.Find("Tweener").GetComponent<TweenerClass>();
    }

    public void Play()
    {
        if (tweenerOBJ.MenuGameplayTransitionSequence.IsPlaying())
            return;

        LevelCreator_UGUI.soundManager.PlaySound("Play");
        tweenerOBJ.MenuGamePlayEffect(GameObject.Find("Play"), tweenerOBJ.PlaySeqScale, tweenerOBJ.PlaySeqFadeDuration);
    }

    /// <summary>
    /// -1 marks the reveal as paid, so it runs only while the player has the diamonds for it.
    /// </summary>
    public void RevealLetter()
    {
        HintHandler.numberOfLettersToReveal = -1;
        HintHandler.revealLetter(true);
    }

    /// <summary>
    /// The panel is open while SettingsSequence stands at its end, whoever opened or closed it last.
    /// </summary>
    public void Settings()
    {
        LevelCreator_UGUI.soundManager.PlaySound("Settings");
        if (tweenerOBJ.SettingsSequence.IsComplete())
        {
            tweenerOBJ.SettingsSequence.PlayBackwards();
        }
        else
        {
            tweenerOBJ.SettingsEffect();
        }
    }

    public void ClosePicZoom()
    {
        LevelCreator_UGUI.soundManager.PlaySound("PicsZoom");
        tweenerOBJ.PicZoomSequence.PlayBackwards();
    }

    public void Back()
    {
        LevelCreator_UGUI.soundManager.PlaySound("Back");
        tweenerOBJ.levelGallerySequence.PlayBackwards();
    }
}
