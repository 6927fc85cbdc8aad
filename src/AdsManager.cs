/*
 * Runs the game's ads across several ad SDKs and pays diamonds for fully watched rewarded videos.
 * Awake publishes the instance, and Initialize then configures Supersonic, Unity Ads, Pokkt and
 * AdMob. It also creates the AdMob banner and loads the first interstitial. The show methods try
 * the networks in a fixed order and fall back to the next one whose ad is ready. Diamond rewards
 * and the banner object are kept on LevelCreator_UGUI, so other screens see the same balance and
 * banner.
 */
using System;
using UnityEngine;
using UnionAssets.FLE;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour, AdListener
{
    /// <summary>
    /// Assigned in Awake, so it stays null until this component has woken.
    /// </summary>
    public static AdsManager Instance;
    [HideInInspector]
    public bool isInitialized;

    UnityBFIO unityBFIO;
    /// <summary>
    /// Set true by onReceiveInterstitial, and set false when an ad fails, is dismissed or
    /// completes.
    /// </summary>
    bool BFIO_isReady;

    public string BFIO_appID = "<your bfio app id>";
    public string BFIO_adUnitID = "<your bfio ad unit id>";

    public string Vungle_AndroidKey;
    public string Vungle_IOSKey;

    /// <summary>
    /// Asks Vungle on every read instead of caching, so the value always reflects the SDK's current
    /// cache.
    /// </summary>
    bool Vungle_isReady { get { return Vungle.isAdvertAvailable(); } }

    /// <summary>
    /// Gates the Vungle reward in onAdViewedEvent. It is cleared after every viewed event, so one
    /// view pays at most once.
    /// </summary>
    bool isWatchingRewardedVideo;

    public string PokktManagerSecurityKey = "<your security key>";
    public string PokktManagerApplicationId = "<your application id>";
    public string PokktManagerUserId = "<your user id>";
    public string PokktManagerIntegrationType = "0";
    public string AndroidRewardedVideoZoneId_UnityAds;
    public string AndroidNonRewardedVideoZoneId_UnityAds;
    public string AndroidAppID_UnityAds;
    public string IOSRewardedVideoZoneId_UnityAds;
    public string IOSNonRewardedVideoZoneId_UnityAds;
    public string IOSAppID_UnityAds;
    public string ADMOB_BANNERS_AD_UNIT_ID;
    public string ADMOB_INTERSTITIALS_AD_UNIT_ID;

    /// <summary>
    /// Both the Vungle and Unity Ads reward paths add this amount.
    /// </summary>
    public int diamondsToReward = 160;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Passes Unity's pause state to Supersonic: onPause when the app goes to the background,
    /// onResume when it comes back.
    /// </summary>
    private void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            Supersonic.onPause();
        }
        else
        {
            Supersonic.onResume();
        }
    }

    public void Initialize()
    {
        Supersonic.init();

        // Unity Ads starts only where supported. It always uses the Android app id, with test mode
        // off.
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize(AndroidAppID_UnityAds, false);
        }

        Pokkt.PokktManager.SecurityKey = PokktManagerSecurityKey;
        Pokkt.PokktManager.ApplicationId = PokktManagerApplicationId;
        Pokkt.PokktManager.UserId = PokktManagerUserId;
        Pokkt.PokktManager.IntegrationType = PokktManagerIntegrationType;
        Pokkt.PokktManager.GetInstance().AutoCaching = true;

        SA_Singleton<AndroidAdMobController>.instance.Init(ADMOB_BANNERS_AD_UNIT_ID);
        SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(ADMOB_INTERSTITIALS_AD_UNIT_ID);

        // These listeners reload the interstitial after each close and hide the banner as soon as
        // it loads. The banner therefore stays hidden until ShowBanner is called.
        SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_closed", delegate (CEvent e)
        {
            LoadInterstitial();
        });

        SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_banner_ad_loaded", delegate (CEvent e)
        {
            HideBanner();
        });

        CreateBannerAd();

        LoadInterstitial();

        // Set last, so it becomes true only after every SDK call above has returned.
        isInitialized = true;
    }

    void Update()
    {

    }

    #region BFIO

    public void onInterstitialFailed(string args)
    {
        BFIO_isReady = false;
    }

    public void onInterstitialStarted(string args)
    {
    }

    public void onInterstitialClicked(string args)
    {
    }

    public void onInterstitialDismissed(string args)
    {
        // The next ad is requested before the flag is cleared. onReceiveInterstitial sets the flag
        // to true again once that ad arrives.
        unityBFIO.requestAD(BFIO_appID, BFIO_adUnitID);
        BFIO_isReady = false;
    }

    public void onInterstitialCompleted(string args)
    {
        unityBFIO.requestAD(BFIO_appID, BFIO_adUnitID);
        BFIO_isReady = false;
    }

    public void onReceiveInterstitial(string args)
    {
        BFIO_isReady = true;
    }

    #endregion

    #region Vungle

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means a disabled manager gets no Vungle
        // callbacks, and re-enabling it does not attach the handlers twice.
        Vungle.onAdStartedEvent += onAdStartedEvent;
        Vungle.onAdEndedEvent += onAdEndedEvent;
        Vungle.onAdViewedEvent += onAdViewedEvent;
        Vungle.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
    }

    void OnDisable()
    {
        Vungle.onAdStartedEvent -= onAdStartedEvent;
        Vungle.onAdEndedEvent -= onAdEndedEvent;
        Vungle.onAdViewedEvent -= onAdViewedEvent;
        Vungle.onCachedAdAvailableEvent -= onCachedAdAvailableEvent;
    }

    void onAdStartedEvent()
    {
        Debug.Log("onAdStartedEvent");
    }

    void onAdEndedEvent()
    {
        Debug.Log("onAdEndedEvent");
    }

    void onAdViewedEvent(double watched, double length)
    {
        // The doubles must match exactly, so only a full view pays. For example, 29.5 seconds
        // watched of a 30 second ad pays nothing.
        if (isWatchingRewardedVideo && watched == length)
        {
            LevelCreator_UGUI.DiamondsWithPlayer += diamondsToReward;
            AndroidToast.ShowToastNotification("You Got " + diamondsToReward + " diamonds For Watching The Video!");
        }
        
        isWatchingRewardedVideo = false;

        Debug.Log("onAdViewedEvent. watched: " + watched + ", length: " + length);
    }

    void onCachedAdAvailableEvent()
    {
        Debug.Log("onCachedAdAvailableEvent");

    }
 
    #endregion

    #region UnityAds

    void UnityAds_ShowRewardedVideoAd()
    {
        // The Android zone id is used on every platform. If the zone is not ready, the player only
        // sees a toast.
        string zoneId = AndroidRewardedVideoZoneId_UnityAds;

        if (Advertisement.isReady(zoneId))
        {
            Advertisement.Show(zoneId, new ShowOptions
            {
                pause = false,
                resultCallback = (result) =>
                {
                    // Only ShowResult.Finished pays, so skipped or failed shows add no diamonds.
                    if (result == ShowResult.Finished)
                    {
                        LevelCreator_UGUI.DiamondsWithPlayer += diamondsToReward;
                        AndroidToast.ShowToastNotification("You Got " + diamondsToReward + " diamonds For Watching The Video!");
                    }
                }
            });
        }
        else
        {
            AndroidToast.ShowToastNotification("Oops! No Offers Available! Try Again Later!");
        }
    }

    void UnityAds_ShowNonRewardedVideoAd()
    {
        string zoneId = AndroidNonRewardedVideoZoneId_UnityAds;
        // When nothing is ready this method does nothing at all, and the empty callback ignores
        // the result.
        if (Advertisement.isReady(zoneId))
        {
            Advertisement.Show(zoneId, new ShowOptions
            {
                pause = false,
                resultCallback = (result) =>
                {

                }
            });
        }
    }

    #endregion

    #region AdMob

    public void LoadInterstitial()
    {
        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
    }

    public void ShowInterstitialAd()
    {
        // Chartboost is tried first, and AdMob is the fallback when Chartboost has nothing ready.
        if (ChartboostUI.Instance.isReady())
        {
            ChartboostUI.Instance.showInterstitial();
        }
        else
        {
            SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
        }
    }

    public void CreateBannerAd()
    {
        LevelCreator_UGUI.Adbanner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
        // Set false so the banner does not appear on load; ShowBanner and HideBanner control when
        // it is visible.
        LevelCreator_UGUI.Adbanner.ShowOnLoad = false;
    }

    public void ShowBanner()
    {
        LevelCreator_UGUI.Adbanner.Show();
    }

    public void HideBanner()
    {
        LevelCreator_UGUI.Adbanner.Hide();
    }
    #endregion

    /// <summary>
    /// Tries the networks in this order: Pokkt, then Unity Ads, then Chartboost, then AdMob as the
    /// last resort. The Unity Ads readiness check is repeated inside
    /// UnityAds_ShowNonRewardedVideoAd.
    /// </summary>
    public void ShowNonRewardedVideoAd()
    {
        string zoneId = AndroidNonRewardedVideoZoneId_UnityAds;

        if (Pokkt.PokktManager.GetInstance().IsVideoAvailable())
        {
            Pokkt.PokktManager.GetInstance().GetVideo("TheGuessingGame");
        }
        else if (Advertisement.isReady(zoneId))
        {
            UnityAds_ShowNonRewardedVideoAd();
        }
        else if (ChartboostUI.Instance.isReady())
        {
            ChartboostUI.Instance.showInterstitial();
        }
        else
        {
            SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
        }
    }

    public void ShowRewardedVideoAd()
    {
        // Rewarded videos go through Unity Ads only.
        UnityAds_ShowRewardedVideoAd();
    }
}
