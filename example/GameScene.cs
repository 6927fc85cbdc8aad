// The engine's part of the game: builds in code the scene and the prefabs that the scripts look up
// (shared/scene.md lists them), with the inspector values they read, and wires each button's click
// as the scene wires it.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameScene
{
    public static void Load()
    {
        // Hands Build to the scene manager as the scene's builder instead of naming a scene file,
        // so every object below is made in code.
        SceneManager.LoadScene(Build);
    }

    /// <summary>
    /// Creates a bare object. With a parent, it is attached with worldPositionStays false, and the
    /// position is set only after parenting, so x and y are local to that parent. With a null
    /// parent, it sits at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Zero scale keeps the object active, so GameObject.Find and Player's tap and show still reach
    /// it, while nothing of it is visible. Tweens such as NotificationEffect grow it back with
    /// DOScale to one.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.transform.localScale = Vector3.zero;
        return go;
    }

    /// <summary>
    /// Label and Picture add a Text or an Image to a plain object; Player's show prints what these
    /// hold.
    /// </summary>
    static GameObject Label(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<Text>();
        return go;
    }

    static GameObject Picture(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// The click is bound while the button is made, so a method group passed here needs its target
    /// object already created, because creating a delegate over a method of a null reference
    /// throws.
    /// </summary>
    static GameObject MakeButton(string name, GameObject parent, UnityAction click, float x = 0, float y = 0)
    {
        GameObject go = Picture(name, parent, x, y);
        go.AddComponent<Button>().onClick.AddPersistentListener(click);
        return go;
    }

    /// <summary>
    /// A clip that carries only a name, enough for each SoundManager field to hold its own distinct
    /// clip.
    /// </summary>
    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static void Build()
    {
        // Prefabs are registered first, so they are in place before any component added below
        // looks them up.
        RegisterPrefabs();

        // The AudioSource sits on the same object as the SoundManager whose clip fields are filled
        // next.
        GameObject sounds = Make("SoundManager", null);
        sounds.AddComponent<AudioSource>();
        SoundManager soundManager = sounds.AddComponent<SoundManager>();
        soundManager.buttonClickSound = Clip("Button");
        soundManager.letterClickSound = Clip("Letter");
        soundManager.letterDisabledSound = Clip("LetterDisabled");
        soundManager.PlayButtonSound = Clip("Play");
        soundManager.picZoomSound = Clip("Pic");
        soundManager.DiamondScoreSound = Clip("DiamondsScore");
        soundManager.ExcellentSound = Clip("Excellent");
        soundManager.NextButtonSound = Clip("NextButton");
        soundManager.InnerMenuButton = Clip("InnerButton");
        soundManager.WrongAnswerSound = Clip("WrongAnswer");

        ButtonHandler buttons = Make("ButtonHandler", null).AddComponent<ButtonHandler>();
        TweenerClass tweener = Make("Tweener", null).AddComponent<TweenerClass>();
        // The tweener gets its inspector values at once, before any button below is wired to its
        // methods.
        SetDurations(tweener);
        // Made last (see below), and wired here already.
        AdsManager ads = null;
        // These locals are captured by the FreeDiamonds and ClaimDay lambdas, which read them only
        // when clicked, and by then the components have been assigned further down. A method group
        // such as ads.ShowRewardedVideoAd would need the object at wiring time and would fail on
        // null.
        SevenDayProgramme sevenDays = null;

        // The game canvas, hidden until Play.
        GameObject canvas = Make("Canvas", null);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasGroup>().alpha = 0;
        Picture("GameBGAlpha", canvas);
        GameObject game = Make("GameLayer", canvas);
        GameObject pictures = Make("Pictures", game, 0, 350);
        GameObject picture1 = Make("1", pictures, -160, 0);
        GameObject picture2 = Make("2", pictures, 160, 0);
        // Each lambda captures its own copy of the picture, so a tap zooms the picture that was
        // tapped and not the last one of the loop.
        foreach (GameObject picture in new[] { picture1, picture2 })
        {
            GameObject tapped = picture;
            picture.AddComponent<RawImage>();
            picture.AddComponent<Button>().onClick.AddPersistentListener(() => tweener.PicZoomEffect(tapped));
        }
        Picture("Wrong", game, 0, 150).tag = "Wrong";
        // The zoom view starts at zero scale; tapping it runs ClosePicZoom, which plays
        // PicZoomSequence backwards.
        GameObject zoom = Hidden(Make("PicsZoom", game));
        zoom.AddComponent<RawImage>();
        zoom.AddComponent<Button>().onClick.AddPersistentListener(buttons.ClosePicZoom);
        Picture("ZoomFrame", zoom);
        GameObject textGrids = Make("TextGrids", game);
        textGrids.AddComponent<CanvasGroup>();
        // Four grids, TextGrid1 to TextGrid4, share the Textgrid tag and 80 by 80 cells.
        for (int i = 1; i <= 4; i++)
        {
            GameObject grid = Make("TextGrid" + i, textGrids);
            grid.tag = "Textgrid";
            grid.AddComponent<GridLayoutGroup>().cellSize = new Vector2(80, 80);
        }
        // Both grids sit at the same place; the background is made first, so as the earlier
        // sibling it is drawn under the letters.
        Make("LettersBackground(Grid)", game, 0, -400);
        Make("Letters(Grid)", game, 0, -400);
        Label("LevelText", game, -250, 550);
        Label("DiamondText", game, 250, 550);
        MakeButton("Home", game, tweener.HomeEffect, -300, 550);
        // Hint and Facebook only play a sound when tapped.
        MakeButton("Hint", game, () => soundManager.PlaySound("Hint"), 300, -600);
        MakeButton("Facebook", game, () => soundManager.PlaySound("Facebook"), -300, -600);
        MakeButton("FreeDiamonds", game, () => ads.ShowRewardedVideoAd(), 300, 450);
        GameObject reveal = MakeButton("RevealLetter", game, buttons.RevealLetter, -100, -600);
        // The HintHandler is added before the RemoveLetter button, so hints.RemoveLetter has an
        // object to bind to.
        HintHandler hints = reveal.AddComponent<HintHandler>();
        Label("RevealCost", reveal);
        GameObject remove = MakeButton("RemoveLetter", game, hints.RemoveLetter, 100, -600);
        Label("RemoveCost", remove);
        GameObject hintsWindow = Hidden(Make("HintsWindow", game));
        Picture("HintWindowBG", hintsWindow);
        Hidden(Picture("DiamondNotification", canvas));
        Hidden(Picture("LastLevelNotification", canvas));
        // The level-complete window starts at zero scale; LevelCompleteEffect scales it to one and
        // NextLevelEffect back to zero.
        GameObject levelComplete = Hidden(Make("LevelTransitionWindow", canvas));
        Label("LevelCompletionText", levelComplete, 0, 100);
        MakeButton("Next", levelComplete, tweener.NextLevelEffect, 0, -200);
        GameObject tutorial = Hidden(Make("TutorialLayer", canvas));
        // PicturesTut starts fully transparent inside the hidden tutorial layer.
        Make("PicturesTut", tutorial).AddComponent<CanvasGroup>().alpha = 0;
        Picture("Hand", tutorial, 300, -300);
        // Transparent black; NotificationEffect fades it to half alpha behind a notification and
        // back to zero afterwards.
        Picture("NotifyBGAlpha", canvas).GetComponent<Image>().color = new Color(0, 0, 0, 0);
        Hidden(Picture("LoadingImage", canvas));

        // The menu, with the level gallery waiting off screen to the right.
        GameObject menuCanvas = Make("MenuCanvas", null);
        // Sorting order 2 draws the menu over the game canvas, which keeps the default order.
        menuCanvas.AddComponent<Canvas>().sortingOrder = 2;
        menuCanvas.AddComponent<CanvasGroup>();
        Picture("MenuBGAlpha", menuCanvas);
        GameObject menu = Make("MainMenu", menuCanvas);
        Picture("Circular Viewport", menu);
        Picture("GreenStrip", menu);
        Picture("PlayIllustrator", menu);
        Label("Name", menu, 0, 400).GetComponent<Text>().text = "Guess Master";
        MakeButton("Play", menu, buttons.Play, 0, 0);
        // The settings button's parts are its children and are stored on ButtonHandler's fields.
        GameObject settings = MakeButton("Settings", menu, buttons.Settings, 300, 550);
        buttons.settingsBG = Make("SettingsBG", settings);
        buttons.settingsBG.AddComponent<Animator>();
        buttons.bigGear = Picture("BigGear", settings);
        buttons.smallGear = Picture("SmallGear", settings);
        buttons.settingIconBG = Picture("SettingIconBG", settings);
        buttons.HintsCloseSprite = new Sprite { name = "HintsClose" };
        buttons.settingIconBGSprite = new Sprite { name = "SettingIcon" };
        // The icon's image starts with the same sprite that ButtonHandler holds as
        // settingIconBGSprite.
        buttons.settingIconBG.GetComponent<Image>().sprite = buttons.settingIconBGSprite;
        MakeButton("Gallery", menu, tweener.LevelGalleryEffect, 0, -200);
        GameObject daily = Make("DailyReward", menu, 0, -450);
        // Seven claim buttons sit 90 apart around the middle: day 1 at x -270, day 4 at 0 and day
        // 7 at 270.
        for (int day = 1; day <= 7; day++)
        {
            // claim is declared before the call so the lambda can capture it, and inside the loop
            // so each day's lambda passes its own button.
            GameObject claim = null;
            claim = MakeButton("ClaimDay" + day, daily, () => sevenDays.ClaimButtonOnClick(claim), (day - 4) * 90, 0);
            // Every day starts disabled, so Player's tap reports that it cannot be pressed until
            // code turns it on.
            claim.GetComponent<Button>().interactable = false;
        }
        GameObject gallery = Make("LevelGallery", menuCanvas, 2000, 0);
        MakeButton("Back", gallery, buttons.Back, -250, 550);
        // The scroll view is 700 by 900 and its mask 640 by 800, so the mask fits inside the view;
        // LevelButtonGrid under the mask is the list that Player.Drag moves.
        GameObject scrollView = Make("ScrollView", gallery, 0, -50);
        ((RectTransform)scrollView.transform).sizeDelta = new Vector2(700, 900);
        scrollView.AddComponent<LevelGridDisplay>();
        GameObject mask = Make("Mask", scrollView);
        ((RectTransform)mask.transform).sizeDelta = new Vector2(640, 800);
        Make("LevelButtonGrid", mask);

        // Pools, then the scripts that build levels from them. They come after the gallery, as
        // LevelCreator_UGUI's Awake uses the fields that LevelGridDisplay's Awake sets.
        Make("BGTextBoxes", null);
        Make("BGSpaces", null);
        Make("BGLetters", null);
        Make("BGLetterBG", null);
        // ads and sevenDays are assigned here, filling the locals that the earlier click lambdas
        // read.
        GameObject manager = Make("GameManager", null);
        ads = manager.AddComponent<AdsManager>();
        sevenDays = manager.AddComponent<SevenDayProgramme>();
        manager.AddComponent<AnalyzeInitialize>();
        manager.AddComponent<LevelCreator_UGUI>();
        manager.AddComponent<ByteFlurryUI>().FLURRY_API_KEY_AND = "flurry-android-key";
        BeachUI beach = manager.AddComponent<BeachUI>();
        beach.appID = "bfio-app";
        beach.adUnitID = "bfio-unit";
        ads.AndroidAppID_UnityAds = "unity-ads-game";
        ads.AndroidRewardedVideoZoneId_UnityAds = "rewardedVideo";
        ads.AndroidNonRewardedVideoZoneId_UnityAds = "video";
        ads.ADMOB_BANNERS_AD_UNIT_ID = "admob-banner";
        ads.ADMOB_INTERSTITIALS_AD_UNIT_ID = "admob-interstitial";
        ads.PokktManagerSecurityKey = "pokkt-key";
        ads.PokktManagerApplicationId = "pokkt-app";
        ads.PokktManagerUserId = "player";

        // The ad plugin's own object, which a scene holds so that it caches from the start.
        Make("ChartboostUI", null).AddComponent<ChartboostUI>();
        Make("LoadingScreen", null).AddComponent<LoadingScreen>().texture = new Texture2D { name = "Loading" };
        Make("GameCam", null).AddComponent<AudioListener>().enabled = false;
        Make("MenuCamera", null);
    }

    /// <summary>
    /// Durations are in seconds. At Player's frame of 1/30 s, the 0.3 s picture zoom takes 9 frames
    /// and the 1.0 s picture build takes 30.
    /// </summary>
    static void SetDurations(TweenerClass tweener)
    {
        // White with alpha 1 and with alpha 0, the two ends for colour fades.
        tweener.opaqueColor = Color.white;
        tweener.transparentColor = new Color(1, 1, 1, 0);
        // A zoomed picture is drawn at twice its size.
        tweener.PicZoomScale = new Vector3(2, 2, 2);
        tweener.picZoomDuration = 0.3f;
        tweener.settingsDuration = 0.5f;
        tweener.LetterSelectDuration = 0.1f;
        tweener.LetterGenerateDuration = 0.4f;
        tweener.letterDelay = 0.05f;
        tweener.TextGenerateDuration = 0.4f;
        tweener.PicGenerateDuration = 1.0f;
        tweener.levelCreateDelay = 0.5f;
        tweener.typeEffectDelay = 0.05f;
        tweener.LevelComleteEffectDuration = 0.5f;
        tweener.levelCompleteString = "EXCELLENT!";
        tweener.tutDuration = 0.5f;
        tweener.handmoveDuration = 0.5f;
        tweener.ButtonpunchFactor = new Vector3(0.2f, 0.2f, 0.2f);
        tweener.Buttonduration = 0.3f;
        tweener.Buttonvibrato = 5;
        tweener.Buttonelasticity = 1;
    }

    /// <summary>
    /// Each prefab is built at the root and registered under the path the scripts load it by. Tags
    /// are set before registering, so the registered object carries them.
    /// </summary>
    static void RegisterPrefabs()
    {
        GameObject textBox = Picture("TextBox", null);
        textBox.tag = "TextBox";
        Resources.AddPrefab("textbox_UGUI", textBox);
        Resources.AddPrefab("space_UGUI", Picture("TextSpace", null));
        GameObject letterBG = Picture("LetterBG", null);
        letterBG.tag = "LetterBG";
        Resources.AddPrefab("LetterBG", letterBG);

        // A letter is a tappable image with a LetterHandler and a child named Mark.
        GameObject letter = Picture("LetterPrefab", null);
        letter.tag = "Letter";
        letter.AddComponent<Button>();
        letter.AddComponent<LetterHandler>();
        Make("Mark", letter);
        Resources.AddPrefab("Letters/LetterPrefab", letter);

        GameObject levelButton = Picture("LevelButton", null);
        ((RectTransform)levelButton.transform).sizeDelta = new Vector2(150, 150);
        // GalButton is added before the Button, so its levelLoad can be bound as the click.
        GalButton galButton = levelButton.AddComponent<GalButton>();
        levelButton.AddComponent<Button>().onClick.AddPersistentListener(galButton.levelLoad);
        levelButton.AddComponent<Dragging>();
        Label("LevelNo", levelButton);
        Resources.AddPrefab("LevelButton", levelButton);

        Resources.AddPrefab("Diamond Glow Score", Picture("Diamond Glow Score", null));
    }
}
