/*
 * Runs the UI animations of a word-and-picture puzzle with DOTween: the canvas fade between menu
 * and gameplay, picture zoom, the settings gear, the level gallery slide, a loading spinner,
 * button punches and the staged rebuild of each level. Awake looks up scene objects by name and
 * gives each sequence field a paused sequence, so later methods can replace, play, rewind or test
 * them without null checks. Most effects build a new sequence into a shared field. Several are
 * paused at their end instead of killed, so another caller can run them back with PlayBackwards. A
 * level rebuild shrinks the old text boxes and letters, has LevelCreator_UGUI and
 * AnalyzeInitialize build the next question, then grows the new pieces and flips in the pictures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public partial class TweenerClass : MonoBehaviour
{
    //----------Override by others
    ButtonHandler buttonHandlerObj;
    /// <summary>
    /// Static so other classes can reach the hint handler without holding this component. Awake
    /// fills it from the HintHandler on the RevealLetter object.
    /// </summary>
    public static HintHandler HintHandlerOBJ;
    /// <summary>
    /// Found in Awake. HomeEffect passes its object to BackToMenu.
    /// </summary>
    Button playButton;

    //Game Object Links----
    public GameObject viewPortObject, greenStrip, PlayIll, Name,
        hintsWindow, hintsBG, revealLetter, removeLetter;
    //Level Complete
    Text levelCompleteText;
    /// <summary>
    /// Awake sets these by name lookup, replacing any Inspector value. DiamondPrefab is loaded from
    /// Resources, not taken from the scene.
    /// </summary>
    public GameObject LevelCompleteWindow, DiamondPrefab, GameBGAlpha, MenuBGAlpha, NotifyBGAlpha;
    public Image excellent;
    public GameObject GameCanvas, MenuCanvas;
    public Vector3 diamondStartPos;
    public GameObject Textgrid;
    /// <summary>
    /// Backing field for IsFirstLaunch. Each read recomputes it from PlayerPrefs, so writing the
    /// field directly does not persist.
    /// </summary>
    public static bool isFirstLaunch;
    /// <summary>
    /// Backing field for AdMode. Each read refreshes it from PlayerPrefs.
    /// </summary>
    static int adMode;

    public GameObject GameCam, MenuCam, picZoomGrid;
    
    //Color
    public Color opaqueColor, transparentColor;
    public bool isPopUpWindowsOpen, isCreditsOpen;
    public string HintSender;

    //Loader
    public Image LoadingImage;

    //Tweening Sequences
    public Sequence FBHintSequence, DefaultPlayButtonSequence, MenuGameplayTransitionSequence,
                    PicZoomSequence, PopUpSequence, SettingsSequence, NextLevelSequence, LetterGenerateSequence, LevelCreateSequence, 
                    TextBoxGenerateSequence, PicGenerateSequence, LevelCompleteSequence, LevelCompleteExitSequence,
                    levelGallerySequence, CreditsSequence, NotificationSequence, ButtonSequence,
                    ResetSequence, resetCloseSequence, TutorialSequence, LoadingScreenSequence;
    //Sequence Vars

        //Default Play Button Sequence Vars
        public Vector3 defaultPunchScale = new Vector3(0.2f,0.2f,0.2f);
        /// <summary>
        /// With these defaults the Play button waits 5 seconds and then punches 0.2 larger on each
        /// axis over 1 second, and the pair repeats.
        /// </summary>
        public float defaultPunchDuration=1.0f,defaultPunchDelay=5.0f;

    /// <summary>
    /// Only the presence of the "isFirstLaunch" key decides the answer. The stored 0 or 1 is never
    /// read.
    /// </summary>
    public static bool IsFirstLaunch
    {
        get
        {
            if (PlayerPrefs.HasKey("isFirstLaunch"))
            {
                isFirstLaunch = false;
            }
            else
            {
                isFirstLaunch = true;
            }
            return isFirstLaunch;
        }
        set
        {
            isFirstLaunch = value;
            // Any set, true or false, creates the key, so from then on the getter returns false.
            PlayerPrefs.SetInt("isFirstLaunch", isFirstLaunch == true ? 1 : 0);
        }
    }

    /// <summary>
    /// On first access with no stored key, the value 0 is written, so later reads find the key.
    /// </summary>
    public static int AdMode
    {
        get
        {
            if (PlayerPrefs.HasKey("adMode"))
            {
                 adMode = PlayerPrefs.GetInt("adMode");
            }
            else
            {
                adMode = 0;
                PlayerPrefs.SetInt("adMode", adMode);
            }
            return adMode;
        }
        set
        {
            adMode = value;
            PlayerPrefs.SetInt("adMode", adMode);
        }
    }
        //FB Intro Vars
        public int FBSeqVibrato = 10;
        public float FBSeqElastic = 1.0f;
        public Vector2 FBSeqBGPunchFactor = new Vector2 (0.3f,0.3f);
        public float FBSeqDuration=0.5f;
        public float FBSeqFGDelay = 0.5f;

        //Menu and GamePlay Sequence Vars
        public Vector3 homeCartFadeScale = new Vector3(2, 2, 2);
        public float homeCartFadeDuration = 0.5f;
        public float homeCartFadeAlpha;

        //Play Button Fade Effect Vars
        public float ButtonFadeDuration=1.0f;
        public Vector3 ButtonFadeScale = new Vector3(2, 2, 2);
        public float ButtonFadeAlpha;

        //Play Button Sequence -- Going back to menu
        public Vector3 PlaySeqScale = new Vector3(15, 15, 15);
        public float PlaySeqFadeDuration = 0.5f, PlaySeqFadeDelay = 0.5f;
        /// <summary>
        /// Color converts implicitly from Vector4. Each channel is divided by 255 to bring it into
        /// Unity's 0 to 1 range.
        /// </summary>
        public Color PlaySeqFadeColor = new Vector4(192.0f/255.0f,93.0f/255.0f, 81.0f/255.0f, 255.0f/255.0f);
        public Color buttonFadeYellow, buttonFadeGreen;
        public float PlaySeqFadeAlpha;

        //Pic Zoom Sequence Vars
        public Vector3 PicZoomScale;
        /// <summary>
        /// Local position where the zoomed picture ends up. PicZoomEffect moves picZoomGrid here
        /// while scaling it to PicZoomScale.
        /// </summary>
        public Vector3 PicZoonMovePos = Vector3.zero;
        public float picZoomDuration;

        //Window PopUp Sequence Vars
        public Vector3 WindowSequenceScale;
        public float WindowSequenceDuration;
        public Vector3 SoundMovePos, ResetMovePos;

        //Settings Sequence Vars
        public float settingsDuration;

        //Letter Generate Sequence Vars
        public float LetterSelectDuration, LetterGenerateDuration, letterDelay;

        //Level Create Effect Vars
        public float TextGenerateDuration, PicGenerateDuration, levelCreateDelay;

        //Level Complete Effect Vars
        public string levelCompleteString;

        public float typeEffectDelay, LevelComleteEffectDuration;
        GameObject NextLevelButton;
        /// <summary>
        /// Local start positions of the next button and the completion text, captured in Awake.
        /// </summary>
        Vector3 nextButtPos,levelCompleteTextPos;

        //Tutorial Vars
        public float tutDuration,handmoveDuration;
        /// <summary>
        /// Kept as references because Start deactivates Hint and Facebook on a first launch.
        /// GameObject.Find does not return inactive objects, so TutorialEffect could not find them
        /// again by name.
        /// </summary>
        GameObject hand,HintGO,FBGO;

        //Button Effect Vars
        public Vector3 ButtonpunchFactor;
        public float Buttonduration;
        public int Buttonvibrato;
        public float Buttonelasticity;

        void Awake()
    {
        // The Init arguments turn on tween recycling and safe mode and log verbosely. The capacity
        // is raised up front so DOTween does not have to grow its pools during play.
        DOTween.Init(true, true, LogBehaviour.Verbose);
        DOTween.SetTweensCapacity(50000, 50000);
        // Each lookup needs an active object with this exact name. If the object is missing, Find
        // gives null and the chained call throws, stopping the rest of Awake.
        buttonHandlerObj = GameObject.Find("ButtonHandler").GetComponent<ButtonHandler>();
        playButton = GameObject.Find("Play").GetComponent<Button>();

        picZoomGrid = GameObject.Find("PicsZoom");
        // The zoom overlay stays hidden until the OnStart of PicZoomEffect enables it.
        picZoomGrid.GetComponent<RawImage>().enabled = false;

        //Window PopUps
        viewPortObject = GameObject.Find("Circular Viewport");
        greenStrip = GameObject.Find("GreenStrip");
        PlayIll = GameObject.Find("PlayIllustrator");
        Name = GameObject.Find("Name");

        hintsWindow = GameObject.Find("HintsWindow");
        hintsBG = GameObject.Find("HintWindowBG");
        
        revealLetter = GameObject.Find("RevealLetter");
        removeLetter = GameObject.Find("RemoveLetter");
        HintHandlerOBJ = revealLetter.GetComponent<HintHandler>();

        levelCompleteText = GameObject.Find("LevelCompletionText").GetComponent<Text>();
        levelCompleteTextPos = levelCompleteText.gameObject.transform.localPosition;
        LevelCompleteWindow = GameObject.Find("LevelTransitionWindow").gameObject;
        // Resources.Load gives null if no asset of this name sits under a Resources folder.
        DiamondPrefab = Resources.Load("Diamond Glow Score") as GameObject;
        NextLevelButton = GameObject.Find("Next").gameObject;
        nextButtPos = NextLevelButton.transform.localPosition;
        

        GameBGAlpha = GameObject.Find("GameBGAlpha").gameObject;
        MenuBGAlpha = GameObject.Find("MenuBGAlpha").gameObject;
        NotifyBGAlpha = GameObject.Find("NotifyBGAlpha").gameObject;
        GameCanvas = GameObject.Find("Canvas").gameObject;
        MenuCanvas = GameObject.Find("MenuCanvas").gameObject;
        Textgrid = GameObject.Find("TextGrids");
        hand = GameObject.Find("Hand").gameObject;
        HintGO = GameObject.Find("Hint").gameObject;
        FBGO = GameObject.Find("Facebook").gameObject;

        LoadingImage = GameObject.Find("LoadingImage").GetComponent<Image>();

        GameCam = GameObject.Find("GameCam");
        MenuCam = GameObject.Find("MenuCamera");

        // Each field gets a paused placeholder before any effect runs. Calls such as
        // SettingsSequence.PlayBackwards or the IsActive checks therefore act on a real sequence.
        // The first group keeps autoKill off; the last five are killed once they complete.
        MenuGameplayTransitionSequence = DOTween.Sequence().SetAutoKill(false).Pause();
        FBHintSequence = DOTween.Sequence().SetAutoKill(false).Pause();
        DefaultPlayButtonSequence = DOTween.Sequence().SetAutoKill(false).Pause();
        PicZoomSequence = DOTween.Sequence().SetAutoKill(false).Pause();
        PopUpSequence = DOTween.Sequence().SetAutoKill(false).Pause();
        SettingsSequence = DOTween.Sequence().SetAutoKill(false).Pause();
            NextLevelSequence = DOTween.Sequence().SetAutoKill(false).Pause();
                LetterGenerateSequence = DOTween.Sequence().SetAutoKill(false).Pause();
                LevelCreateSequence = DOTween.Sequence().SetAutoKill(false).Pause();
                    TextBoxGenerateSequence = DOTween.Sequence().SetAutoKill(false).Pause();
                    PicGenerateSequence = DOTween.Sequence().SetAutoKill(false).Pause();
                    LevelCompleteSequence = DOTween.Sequence().SetAutoKill(false).Pause();
                LevelCompleteExitSequence = DOTween.Sequence().SetAutoKill(false).Pause();
            levelGallerySequence = DOTween.Sequence().SetAutoKill(false).Pause();
            CreditsSequence = DOTween.Sequence().SetAutoKill(false).Pause();
            NotificationSequence = DOTween.Sequence().SetAutoKill(false).Pause();
        ButtonSequence = DOTween.Sequence().SetAutoKill(true).Pause();
        ResetSequence = DOTween.Sequence().SetAutoKill(true).Pause();
        resetCloseSequence = DOTween.Sequence().SetAutoKill(true).Pause();
        TutorialSequence = DOTween.Sequence().SetAutoKill(true).Pause();
        LoadingScreenSequence = DOTween.Sequence().SetAutoKill(true).Pause();
    }
    /// <summary>
    /// Keeps the game camera's AudioListener off for the first six seconds, then switches it on. It
    /// looks the camera up by name again instead of using GameCam.
    /// </summary>
    IEnumerator StartSoundWithDelay()
    {
        yield return new WaitForSeconds(6.0f);
        GameObject.Find("GameCam").GetComponent<AudioListener>().enabled = true;
    }
    void Start()
    {
        //Initialize....
        StartCoroutine("StartSoundWithDelay");
        // A returning player gets the level built at once. On a first launch the build waits:
        // MenuGamePlayEffect starts TutorialEffect, and the level is built when the tutorial ends.
        if (!IsFirstLaunch)
        {
            //if this is not the first launch
            LevelCreateEffect();
        }
        else
        {
            //Disable Hint And Facebook Buttons...
            GameObject.Find("Hint").SetActive(false);
            // Both buttons stay hidden until the tutorial ends. Their cached references HintGO and
            // FBGO are used to turn them back on.
            GameObject.Find("Facebook").SetActive(false);
            // Both pictures are blanked until PicGenerateEffect assigns images.
            AnalyzeInitialize.image1.texture = null;
            AnalyzeInitialize.image2.texture = null;

        }
        AnalyzeInitialize.wrong.SetActive(false);
    }

    //Tweens
    public Tween FBHintTween(GameObject toTween, Vector3 punchFactor, float duration, int vibrato, float elasticity)
    {
        // A punch scale returns the transform to its starting scale at the end, so repeated
        // punches do not make the object grow.
        return toTween.transform.DOPunchScale(punchFactor, duration, vibrato, elasticity);
    }

    public Tween ButtonScale(GameObject buttonToTween, Vector3 FadeScale, float buttonFadeDuration)
    {
        // Unlike the punch, DOScale leaves the object at FadeScale.
        return buttonToTween.transform.DOScale(FadeScale, buttonFadeDuration);
    }


    public void FBHintEffect(GameObject BG, GameObject FG)
    {
        FBHintSequence = DOTween.Sequence().SetAutoKill(false);
        // The background punches first and the foreground follows once it finishes. Both use
        // FBSeqBGPunchFactor; with the defaults the whole pulse takes 1 second.
        FBHintSequence.Append(FBHintTween(BG, FBSeqBGPunchFactor, FBSeqDuration, FBSeqVibrato, FBSeqElastic)).Append(FBHintTween(FG, FBSeqBGPunchFactor, FBSeqDuration, FBSeqVibrato, FBSeqElastic));
    }

    public void DefaultPlayButtonEffect(GameObject PlayButton)
    {
        DefaultPlayButtonSequence = DOTween.Sequence().SetAutoKill(false);
        // SetDelay on the punch inside the sequence makes the wait part of every loop, not only
        // the first.
        DefaultPlayButtonSequence.Append(PlayButton.transform.DOPunchScale(defaultPunchScale, defaultPunchDuration, 1,1).SetDelay(defaultPunchDelay)).SetLoops(-1);
    }

    public void LoadingScreen()
    {
        LoadingScreenSequence = DOTween.Sequence().SetAutoKill(false);
        // The spinner turns 360 degrees every 1.5 seconds. Incremental looping adds another turn
        // to the end value on each pass instead of jumping back to the start angle.
        LoadingScreenSequence.Append(LoadingImage.gameObject.transform.DOLocalRotate(new Vector3(0, 0,
            LoadingImage.gameObject.transform.localRotation.z + 360), 1.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine))
            .SetLoops(-1, LoopType.Incremental).OnStart(() => 
            {
                // Before the first turn the spinner is shown at full scale and the notification
                // backdrop is enabled and faded in over half a second. Nothing here stops the loop
                // or hides them.
                LoadingImage.gameObject.transform.localScale = Vector3.one;
                NotifyBGAlpha.GetComponent<Image>().enabled = true;
                NotifyBGAlpha.GetComponent<Image>().DOFade(1, 0.5f);
            });

    }

    public void HomeEffect()
    {
        // Returns to the menu using the Play button and its PlaySeq scale and duration.
        BackToMenu(playButton.gameObject, PlaySeqScale, PlaySeqFadeDuration);
    }

    public void TutorialEffect()
    {
        // The tutorial layer is made visible by scale. Then the pictures are flipped in by
        // PicGenerateEffect.
        GameObject.Find("TutorialLayer").transform.localScale = Vector3.one;
        TutorialSequence = DOTween.Sequence().SetAutoKill(true);
        PicGenerateEffect();
        // The tutorial pictures fade in at twice PicGenerateDuration. With PicGenerateDuration 1,
        // that is 2 seconds in, after the 1-second flip is done. The fade-out is appended after it
        // with its own delay of five times PicGenerateDuration.
        TutorialSequence.Insert(PicGenerateDuration * 2.0f, GameObject.Find("PicturesTut").GetComponent<CanvasGroup>().DOFade(1, tutDuration)
            .SetDelay(0))
            .Append(GameObject.Find("PicturesTut").GetComponent<CanvasGroup>().DOFade(0, tutDuration)
            .SetDelay(PicGenerateDuration * 5.0f).OnComplete(() =>
            {
                // After the fade-out, image1 is zoomed, then the hand moves to the center and
                // gives a short shake. These steps are appended to TutorialSequence from inside
                // its own callback.
                PicZoomEffect(AnalyzeInitialize.image1.gameObject);
                TutorialSequence.Append(hand.transform.DOLocalMove(Vector3.zero, handmoveDuration))
                .Append(hand.transform.DOShakeScale(0.2f, 0.2f, 1, 0).SetDelay(1.0f).OnComplete(() => 
                {
                    // The tutorial is over: the launch is recorded, the hidden buttons come back
                    // and the level is built as on a later launch.
                    PicZoomSequence.PlayBackwards();
                    IsFirstLaunch = false;
                    HintGO.SetActive(true);
                    FBGO.SetActive(true);
                    LevelCreateEffect();
                }));

            }));
        
    }
    
    public void LevelGalleryEffect()
    {
        // Both objects are found by name on each call. The menu's anchors are stretched to the
        // full parent before it slides.
        GameObject Menu = GameObject.Find("MainMenu").gameObject;
        GameObject LevelGallery = GameObject.Find("LevelGallery").gameObject;
        Menu.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
        Menu.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
        levelGallerySequence = DOTween.Sequence().SetAutoKill(false);
        // The menu slides 2000 units left while the gallery slides to x 0, both over half a
        // second. Pausing at the end keeps the sequence alive so a caller can PlayBackwards to
        // return. Reaching the start again kills it, so the next call builds a new sequence.
        levelGallerySequence.Insert(0, Menu.transform.DOLocalMoveX(-2000, 0.5f)).Insert(0, LevelGallery.transform.DOLocalMoveX(0, 0.5f)).OnRewind(() =>
        {
            levelGallerySequence.Kill(false);
        }).OnComplete(() =>
        {
            levelGallerySequence.Pause();
        });

    }

    public void MenuGamePlayEffect(GameObject buttonToTween, Vector3 FadeScale,float FadeDuration)
    {
        MenuGameplayTransitionSequence = DOTween.Sequence().SetAutoKill(true);
        // The menu canvas fades out and the game canvas fades in, both starting at time 0 and
        // lasting FadeDuration.
        MenuGameplayTransitionSequence.Append(MenuCanvas.GetComponent<CanvasGroup>().DOFade(0, FadeDuration)).Insert
            (0, GameCanvas.GetComponent<CanvasGroup>().DOFade(1, FadeDuration)).OnStart(()=> 
            {
                // QuestionNumber one past questions.Length means every question has been played.
                // For example, with 50 questions the notice appears at QuestionNumber 51.
                // LevelCreateEffect uses the same test to skip building a level.
                if(AnalyzeInitialize.QuestionNumber-1==LevelCreator_UGUI.questions.Length)
                {
                    NotificationEffect(GameObject.Find("LastLevelNotification").gameObject);
                }
            }).OnComplete(() =>
            {
                if(IsFirstLaunch)
                {
                    // On a first launch the tutorial starts only after the canvases have finished
                    // crossing over.
                    TutorialEffect();
                }
                // Rewinds the settings animation toward its closed state, so the gear panel does
                // not stay open over gameplay.
                SettingsSequence.PlayBackwards();
                MenuGameplayTransitionSequence.Pause();
                // Sorting order 0 lets the game canvas draw over the menu canvas. BackToMenu
                // raises it to 2 again.
                MenuCanvas.GetComponent<Canvas>().sortingOrder = 0;
                // Any exception from the ad call is caught and shown as a no-connection toast, so
                // the transition's callback still completes.
                try
                {
                    AdsManager.Instance.ShowBanner();
                }
                catch
                {
                    AndroidToast.ShowToastNotification("No Internet Connection", 0);
                }
            });
    }

    public void BackToMenu(GameObject buttonToTween, Vector3 FadeScale, float FadeDuration)
    {
        try
        {
            // The banner is hidden before the fade starts. An exception here is handled the same
            // way as in MenuGamePlayEffect.
            AdsManager.Instance.HideBanner();
        }
        catch
        {
            AndroidToast.ShowToastNotification("No Internet Connection", 0);
        }
        MenuGameplayTransitionSequence = DOTween.Sequence().SetAutoKill(true);
        // Mirror of MenuGamePlayEffect: the menu canvas fades in while the game canvas fades out.
        MenuGameplayTransitionSequence.Append(MenuCanvas.GetComponent<CanvasGroup>().DOFade(1, FadeDuration)).Insert
        (0, GameCanvas.GetComponent<CanvasGroup>().DOFade(0, FadeDuration)).OnStart(() =>
        {
        }).OnComplete(() =>
        {
            // Once the menu is fully shown, any zoomed picture is shrunk back. This transition is
            // killed because it is rebuilt on each call.
            PicZoomSequence.PlayBackwards();
            MenuGameplayTransitionSequence.Kill(false);
            MenuCanvas.GetComponent<Canvas>().sortingOrder = 2;
           
        });
    }

    public void PicZoomEffect(GameObject buttonToTween)
    {
        // Zooms a tapped picture. A shared overlay copies the picture's position and texture, then
        // grows to PicZoomScale while it moves to PicZoonMovePos. Pausing at the end holds the
        // zoom; PlayBackwards from TutorialEffect or BackToMenu shrinks it back.
        PicZoomSequence = DOTween.Sequence().SetAutoKill(false);
            
            PicZoomSequence.Insert(0, picZoomGrid.transform.DOScale(PicZoomScale, picZoomDuration).OnRewind(() =>
            {
                // When the scale tween is rewound, the overlay is hidden and set to x 0 at the
                // picture's height. The sequence's own rewind handler kills it, so each zoom
                // starts from a new sequence.
                picZoomGrid.transform.localPosition = new Vector3(0, buttonToTween.transform.localPosition.y, 0);
                picZoomGrid.GetComponent<RawImage>().enabled = false;
                picZoomGrid.transform.GetChild(0).GetComponent<Image>().enabled = false;
            })).OnRewind(() =>
            {
                PicZoomSequence.Kill(false);
            })
            .OnStart(() =>
            {
                // The overlay starts exactly over the tapped picture and shows its texture. The
                // tapped object needs a RawImage for this.
                picZoomGrid.transform.localPosition = new Vector3(buttonToTween.transform.localPosition.x, buttonToTween.transform.localPosition.y, 0);
                picZoomGrid.GetComponent<RawImage>().texture = buttonToTween.GetComponent<RawImage>().texture;
                picZoomGrid.transform.GetChild(0).GetComponent<Image>().enabled = true;
                picZoomGrid.GetComponent<RawImage>().enabled = true;
            }).Insert(0, picZoomGrid.transform.DOLocalMove(PicZoonMovePos, picZoomDuration)).OnComplete(() =>
            {
                PicZoomSequence.Pause();
            });
       
    }

    public void ButtonEffect(GameObject buttonToTween)
    {
        ButtonSequence = DOTween.Sequence().SetAutoKill(true);
        // Each tap builds a new punch sequence, which is removed once it completes.
        ButtonSequence.Append(buttonToTween.transform.DOPunchScale(ButtonpunchFactor, Buttonduration, Buttonvibrato, Buttonelasticity));
    }

    public IEnumerator TypeEffect()
    {
        // Adds one character of levelCompleteString every typeEffectDelay seconds. For example,
        // "WIN" with a delay of 0.1 fills in over 0.3 seconds. Text already in levelCompleteText
        // stays in front, because nothing clears it here. Run it with StartCoroutine.
        foreach(char letter in levelCompleteString.ToCharArray())
        {
            levelCompleteText.text += letter;
            yield return new WaitForSeconds(typeEffectDelay);
        }
    }

    //Textbox Level Tween FX
    public void TextBoxGenerateEffect()
    {
        // An empty first grid means nothing is on screen to animate out, so the level is built at
        // once and shown at full size. Otherwise the current boxes shrink first. The rebuild order
        // is: clear the boxes, reset, pool, prepare the question, build the answer grid, then read
        // the answer.
        GameObject textGrid1 = GameObject.Find("TextGrid1");
        if (textGrid1.transform.childCount == 0)
        {
            LevelCreator_UGUI.ClearTextBox();
            LevelCreator_UGUI.ResetLevel();
            LevelCreator_UGUI.PoolLevel();
            LevelCreator_UGUI.PrepareQuestion();
            LevelCreator_UGUI.MakeAnswerGrid();
            AnalyzeInitialize.ReadAnswer();
            
            LetterGenerateEffect();
            PicGenerateEffect();
            
            

            // In grids 1 to 4, children tagged TextBox are shown opaque at full scale. Every other
            // child gets the transparent color.
            for (int grid = 1; grid < 5; grid++)
            {
                GameObject TextGridChild = GameObject.Find("TextGrid" + grid);
                if (TextGridChild.transform.childCount != 0)
                {
                    for (int a = 0; a < TextGridChild.transform.childCount; a++)
                    {
                        if (TextGridChild.transform.GetChild(a).tag == "TextBox")
                        {
                            TextGridChild.transform.GetChild(a).localScale = Vector3.one;
                            TextGridChild.transform.GetChild(a).GetComponent<Image>().color = LevelCreator_UGUI.OpaqueColor;
                        }
                        else
                        {
                            TextGridChild.transform.GetChild(a).GetComponent<Image>().color = LevelCreator_UGUI.transparentColor;     
                        }
                    }
                }
            }
        }
        else
        {
            // Any earlier run is killed before the field is reused.
            if (TextBoxGenerateSequence.IsActive())
                TextBoxGenerateSequence.Kill(false);
            TextBoxGenerateSequence = DOTween.Sequence().SetAutoKill(false);
            // Each child's shrink starts letterDelay/2 after the previous one. With letterDelay
            // 0.2 and three children, the shrinks start at 0, 0.1 and 0.2 seconds.
            float delay=0;
            for (int grid = 1; grid < 5; grid++)
            {
                GameObject TextGridChild = GameObject.Find("TextGrid" + grid);
                if (TextGridChild.transform.childCount != 0)
                {
                    for (int a = 0; a < TextGridChild.transform.childCount; a++)
                    {
                            // OnStart and OnComplete are set on the sequence, not on the child
                            // tween. Each pass sets the same callbacks again, and the rebuild runs
                            // once, after every scheduled child has shrunk.
                            TextBoxGenerateSequence.Insert
                                (delay, TextGridChild.transform.GetChild(a).DOScale(Vector3.zero,
                                TextGenerateDuration / 4))
                                .OnStart(() =>
                                {
                                    Textgrid.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
                                }).OnComplete(() =>
                                {
                                    LevelCreator_UGUI.ClearTextBox();
                                    LevelCreator_UGUI.ResetLevel();
                                    LevelCreator_UGUI.PoolLevel();
                                    LevelCreator_UGUI.PrepareQuestion();
                                    LevelCreator_UGUI.MakeAnswerGrid();
                                    AnalyzeInitialize.ReadAnswer();
                                    // On a first launch TutorialEffect runs PicGenerateEffect
                                    // itself, and no letters are built here.
                                    if (!IsFirstLaunch)
                                    {
                                        LetterGenerateEffect();
                                        PicGenerateEffect();
                                    }
                                    // The new boxes grow in with a full letterDelay between them,
                                    // and a sound plays as each one starts. With letterDelay 0.2,
                                    // three boxes start at 0, 0.2 and 0.4 seconds.
                                    delay = 0;
                                    if (TextBoxGenerateSequence.IsActive())
                                        TextBoxGenerateSequence.Kill(false);
                                    TextBoxGenerateSequence = DOTween.Sequence().SetAutoKill(true);
                                    for (int newGrid = 1; newGrid < 5; newGrid++)
                                    {
                                        GameObject NewTextGridChild = GameObject.Find("TextGrid" + newGrid);
                                        for (int b = 0; b < NewTextGridChild.transform.childCount; b++)
                                        {
                                            if (NewTextGridChild.transform.GetChild(b).tag == "TextBox")
                                            {
                                                TextBoxGenerateSequence.Insert
                                                    (delay, NewTextGridChild.transform.GetChild(b)
                                                    .DOScale(Vector3.one, TextGenerateDuration / 2)
                                                    .OnStart(() =>
                                                    {
                                                        LevelCreator_UGUI.soundManager.PlaySound("LetterInst");
                                                    }));
                                                // The color is set immediately, while the box is
                                                // still at scale zero, so it appears opaque as it
                                                // grows.
                                                NewTextGridChild.transform.GetChild(b).GetComponent<Image>().color = LevelCreator_UGUI.OpaqueColor;
                                                
                                                delay += letterDelay;
                                            }
                                            else
                                            {
                                                NewTextGridChild.transform.GetChild(b).GetComponent<Image>().color = LevelCreator_UGUI.transparentColor;
                                            }
                                        }
                                    }
                                });
                            delay += letterDelay / 2;
                    }
                }
                else
                {
                    // The first grid with no children ends the method. Grids after it are not
                    // scheduled, but the sequence built so far still plays.
                    return;
                }

            }
        }
    }

    public void LetterGenerateEffect()
    {
        float Delay = 0;
        // Same two paths as TextBoxGenerateEffect, applied to the letter buttons and their
        // backgrounds. Letter i is paired by index with child i of LettersBackground(Grid), so
        // that grid needs at least as many children.
        if (LevelCreator_UGUI.inGameLetter.transform.childCount == 0)
        {
            LevelCreator_UGUI.ClearLetter();
            LevelCreator_UGUI.PoolLevel();
            LevelCreator_UGUI.GenerateLetters();
            LevelCreator_UGUI.GenerateLetterBG();
            for (int a = 0; a < LevelCreator_UGUI.inGameLetter.transform.childCount; a++)
            {
                GameObject lettersBG = GameObject.Find("LettersBackground(Grid)").transform.GetChild(a).gameObject;
                // With nothing to shrink, the new letters and backgrounds appear at full size at
                // once.
                LevelCreator_UGUI.inGameLetter.transform.GetChild(a).localScale = Vector3.one;
                LevelCreator_UGUI.inGameLetter.transform.GetChild(a).GetComponent<Image>().color = LevelCreator_UGUI.OpaqueColor;
                lettersBG.transform.localScale = Vector3.one;
            }
        }
        else
        {
            if (LetterGenerateSequence.IsActive())
                LetterGenerateSequence.Kill(false);
            LetterGenerateSequence = DOTween.Sequence().SetAutoKill(false);
            for (int a = 0; a < LevelCreator_UGUI.inGameLetter.transform.childCount; a++)
            {
                GameObject letterchild = LevelCreator_UGUI.inGameLetter.transform.GetChild(a).gameObject;
                GameObject lettersBG = GameObject.Find("LettersBackground(Grid)").transform.GetChild(a).gameObject;

                // Each letter and its background shrink together. Each pair starts letterDelay/2
                // after the previous pair.
                LetterGenerateSequence.Insert(Delay, letterchild.transform.DOScale(Vector3.zero, TextGenerateDuration / 4)).
                Insert(Delay, lettersBG.transform.DOScale(Vector3.zero, TextGenerateDuration / 4)).
                OnComplete(() =>
                {
                    // This callback is set on the sequence, so letters are regenerated once, after
                    // every pair has shrunk.
                    LevelCreator_UGUI.ClearLetter();
                    LevelCreator_UGUI.PoolLevel();
                    LevelCreator_UGUI.GenerateLetters();
                    LevelCreator_UGUI.GenerateLetterBG();
                    // If no letters were generated, nothing grows back.
                    if (LevelCreator_UGUI.inGameLetter.transform.childCount > 0)
                    {
                        if (LetterGenerateSequence.IsActive())
                            LetterGenerateSequence.Kill(false);
                        LetterGenerateSequence = DOTween.Sequence().SetAutoKill(true);
                        Delay = 0;
                        for (int b = 0; b < LevelCreator_UGUI.inGameLetter.transform.childCount; b++)
                        {
                            GameObject newLetter = LevelCreator_UGUI.inGameLetter.transform.GetChild(b).gameObject;
                            GameObject newLetterBG = GameObject.Find("LettersBackground(Grid)").transform.GetChild(b).gameObject;
                            newLetter.GetComponent<Image>().color = LevelCreator_UGUI.OpaqueColor;
                            // The new letters grow with a full letterDelay between them, over
                            // LetterGenerateDuration/2 with an InOutSine ease.
                            LetterGenerateSequence.Insert
                                (Delay, newLetter.transform.DOScale(Vector3.one, LetterGenerateDuration / 2).SetEase(Ease.InOutSine)).
                                Insert(Delay, newLetterBG.transform.DOScale(Vector3.one, LetterGenerateDuration / 2).SetEase(Ease.InOutSine)).
                                OnComplete(() =>
                                {
                                    // After the grow, every letter and every text-grid child is
                                    // forced to scale one, and both pictures' rotations are reset.
                                    // Anything left mid-tween ends in its final state.
                                    for (int a1 = 0; a1 < LevelCreator_UGUI.inGameLetter.transform.childCount; a1++)
                                {
                                    LevelCreator_UGUI.inGameLetter.transform.GetChild(a1).localScale = Vector3.one;
                                }
                                for (int grid = 1; grid < 5; grid++)
                                {
                                    GameObject TextGridChild = GameObject.Find("TextGrid" + grid);
                                    for (int a2 = 0; a2 < TextGridChild.transform.childCount; a2++)
                                    {
                                        TextGridChild.transform.GetChild(a2).transform.localScale = Vector3.one;
                                    }
                                }
                                //Image Ref here...
                                AnalyzeInitialize.image1.gameObject.transform.localRotation = Quaternion.identity;
                                AnalyzeInitialize.image2.gameObject.transform.localRotation = Quaternion.identity;
                                });

                            Delay += letterDelay;
                        }
                    }
                }
                );

                Delay += letterDelay / 2;
            }
        }
    }

    public void PicGenerateEffect()
    {
        // A flip: each picture turns edge-on at -90 degrees on Y over half of PicGenerateDuration,
        // then back to 0 over the second half. New images are assigned when image1 is edge-on, so
        // the swap does not show. With PicGenerateDuration 1, the swap happens at 0.5 seconds and
        // the flip ends at 1.
        PicGenerateSequence = DOTween.Sequence().SetAutoKill(true);
        PicGenerateSequence.Insert(0, AnalyzeInitialize.image1.gameObject.transform.DOLocalRotate(new Vector3(0, -90, 0), PicGenerateDuration / 2, RotateMode.Fast).OnComplete(() =>
        
            {
                AnalyzeInitialize.AssignImages();
            })).Insert(PicGenerateDuration / 2, AnalyzeInitialize.image1.gameObject.transform.DOLocalRotate(new Vector3(0, 0, 0), PicGenerateDuration / 2, RotateMode.Fast)).
            Insert(0, AnalyzeInitialize.image2.gameObject.transform.DOLocalRotate(new Vector3(0, -90, 0), PicGenerateDuration / 2, RotateMode.Fast)).
            Insert(PicGenerateDuration / 2, AnalyzeInitialize.image2.gameObject.transform.DOLocalRotate(new Vector3(0, 0, 0), PicGenerateDuration / 2, RotateMode.Fast)).OnComplete(() =>
            {
                // At the end the wrong-answer marker is hidden and the images are assigned once
                // more.
                AnalyzeInitialize.wrong.SetActive(false);
                AnalyzeInitialize.AssignImages();
                PicGenerateSequence.Kill(false);
                // For the first 20 questions some letters are revealed at the start. Each later
                // test overrides the earlier one: 3 letters give 1, 4 give 2, and 5 or more give
                // 3. Shorter answers keep the count from before.
                if (AnalyzeInitialize.QuestionNumber <= 20)
                {
                    if (AnalyzeInitialize.ingameAnswer.ToCharArray().Length >= 3)
                    {
                        HintHandler.numberOfLettersToReveal = 1;
                    }
                    if (AnalyzeInitialize.ingameAnswer.ToCharArray().Length >= 4)
                    {
                        HintHandler.numberOfLettersToReveal = 2;
                    }
                    if (AnalyzeInitialize.ingameAnswer.ToCharArray().Length >= 5)
                    {
                        HintHandler.numberOfLettersToReveal = 3;
                    }
                    HintHandler.revealLetter(false);
                }
            });
    }

    public void LevelCreateEffect()
    {
        // As on Play: past the last question there is no level to build.
        if (AnalyzeInitialize.QuestionNumber - 1 != LevelCreator_UGUI.questions.Length)
        {
            // Starts the chain: TextBoxGenerateEffect in turn starts the letter and picture
            // effects.
            TextBoxGenerateEffect();
        }
    }

    //Settings
    public void SettingsEffect()
    {
        // The gears spin together, then the icon turns edge-on at 90 degrees on Y. At that point
        // the gears turn transparent and the icon takes the close sprite. The icon then turns back
        // to 0 showing that sprite.
        SettingsSequence = DOTween.Sequence().SetAutoKill(false);
        SettingsSequence.Append(buttonHandlerObj.bigGear.transform.DOLocalRotate(new Vector3(0, 0, -182),
            settingsDuration, RotateMode.FastBeyond360)).Insert(0, buttonHandlerObj.smallGear.transform.DOLocalRotate(new Vector3(0, 0, 201.72f),
            settingsDuration, RotateMode.FastBeyond360))
            .Append(buttonHandlerObj.settingIconBG.transform.DOLocalRotate(new Vector3(0, 90, 0), settingsDuration / 4,
            RotateMode.Fast).OnRewind(() =>
            {
                //Disable BG Animation
                buttonHandlerObj.settingsBG.GetComponent<Animator>().SetBool("isSettings", false);
            }).OnComplete(() =>
            {
                //Sprite Changed to Close
                buttonHandlerObj.bigGear.GetComponent<Image>().color = transparentColor;
                // At the edge-on point the sprite change is hidden, and SetNativeSize resizes the
                // icon to the new sprite.
                buttonHandlerObj.smallGear.GetComponent<Image>().color = transparentColor;
                buttonHandlerObj.settingIconBG.GetComponent<Image>().sprite = buttonHandlerObj.HintsCloseSprite;
                buttonHandlerObj.settingIconBG.GetComponent<Image>().SetNativeSize();
                
            })).Append(buttonHandlerObj.settingIconBG.transform.DOLocalRotate(new Vector3(0, 0, 0), settingsDuration / 4,
            RotateMode.Fast).OnRewind(() => 
            {
                //Back to the settings sprite
                buttonHandlerObj.bigGear.GetComponent<Image>().color = opaqueColor;
                // When played back past this step, the gears become opaque again and the settings
                // sprite returns. That reverses the swap made on the way out.
                buttonHandlerObj.smallGear.GetComponent<Image>().color = opaqueColor;
                buttonHandlerObj.settingIconBG.GetComponent<Image>().sprite = buttonHandlerObj.settingIconBGSprite;
                buttonHandlerObj.settingIconBG.GetComponent<Image>().SetNativeSize();

            })).OnStart(()=> 
            {
                //Enable the animator
                buttonHandlerObj.settingsBG.GetComponent<Animator>().SetBool("isSettings", true);
            }).OnComplete(() =>
            {
                // Pausing at the end keeps the sequence alive. MenuGamePlayEffect and other
                // callers can then close the panel with PlayBackwards.
                SettingsSequence.Pause();
            });
        
    }
}
