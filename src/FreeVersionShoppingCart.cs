/*
 * Shop buttons for repair buffs. Each G_Shop handler logs an analytics design event with the
 * buff's price, then calls Buy on that buff against the money resource. G_StartEarn asks the
 * scene's AdManager for a rewarded video; any reward arrives through AdManager.onRewardPlayer, not
 * here.
 */
using UnityEngine;

public class FreeVersionShoppingCart : MonoBehaviour
{

    [SerializeField]
    PlayerResourcesInfo moneyResource;
    [SerializeField]
    private JetBuffsInfo repair5;
    [SerializeField]
    private JetBuffsInfo repair15;
    [SerializeField]
    private JetBuffsInfo repair50;
    [SerializeField]
    private JetBuffsInfo repair100;
    [SerializeField]
    private string currencyID = "YOUR_TAPJOY_CURRENCY_ID";

    void Start()
    {
        TJMonetizationModule.Instance.PrepareIngamePlacement("In Game mode placement");
    }

    public void G_Shop5()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("G_Shop5",repair5.price);
        repair5.Buy(moneyResource);
    }

    public void G_Shop15()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("G_Shop15", repair15.price);
        repair15.Buy(moneyResource);

    }

    public void G_Shop50()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("G_Shop50", repair50.price);
        repair50.Buy(moneyResource);

    }

    public void G_Shop100()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("G_Shop100", repair100.price);
        repair100.Buy(moneyResource);

    }

    public void G_StartEarn()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("G_StartEarn");
        // This needs an AdManager in the scene. FindObjectOfType returns null otherwise, and the
        // next line then throws.
        AdManager adManager = FindObjectOfType<AdManager>();
        adManager.ShowRewardedVideo();
    }


}
