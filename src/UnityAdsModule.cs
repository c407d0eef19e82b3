/*
 * Single persistent instance that shows a Tapjoy video placement when the player asks for free
 * money. Start creates the placement from adsID and requests content if Tapjoy is connected.
 * ShowAd plays the video only when IsReady.
 */
using System;
using UnityEngine;
using TapjoyUnity;

public class UnityAdsModule : MonoBehaviour
{
    [SerializeField]
    bool IsInitialized;

    [SerializeField]
    AdsInfo info;

    [SerializeField]
    bool IsDebug;

    [SerializeField]
    string adsID;

    TJPlacement videoPlacement;
    public static UnityAdsModule Instance;

    public bool IsReady
    {
        get
        {
            bool isTapjoyOk = Tapjoy.IsConnected == true && videoPlacement != null;

            return isTapjoyOk && this.videoPlacement.IsContentReady();
        }
    }

    void Awake()
    {
        // A second copy is destroyed at once, so the first instance keeps its placement across
        // scene loads.
        if(Instance != null && Instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        videoPlacement = TJPlacement.CreatePlacement(adsID);
        if (Tapjoy.IsConnected == true && this.videoPlacement != null)
        {
            this.videoPlacement.RequestContent();
        }       
    }

    /// <summary>
    /// The requested reward data is ignored. The request only shows an ad, and does nothing when
    /// content is not ready.
    /// </summary>
    void OnPlayerWantAds(PriceResourceData obj)
    {
        this.ShowAd();
    }

    void OnEnable()
    {
        GetFreeMoneyButton.onPlayerWantFreeMoney += OnPlayerWantAds;
    }

    void OnDisable()
    {
        GetFreeMoneyButton.onPlayerWantFreeMoney -= OnPlayerWantAds;
    }

    public static event Action<PlayerResourcesInfo, float> onUnityAdsRewardPlayer;
    public static event Action onUnityAdsSkipped;
    

    #region TAP JOY SDK
    public void ShowAd()
    {
        if (this.IsReady && this.videoPlacement != null)
        {
            this.videoPlacement.ShowContent();
        }
    }
    #endregion
}
