/*
 * Shows or hides a button depending on whether AdManager has a rewarded video ready, rechecking in
 * OnShow and again every frame in LateUpdate. Pressing the button plays the rewarded video and
 * logs a design event.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GUIFarmCrystalContext : GUIContextFrame
{

    [SerializeField]
    UISprite spriteValue;

    [SerializeField]
    UILabel percentsFill;

    [SerializeField]
    GameObject buttonRoot;

    AdManager adMoneyManaget;

    public override void OnShow(object arg = null)
    {
        adMoneyManaget = AdManager.instance;
       
        UpdateInfoState();
    }
    void LateUpdate()
    {
        UpdateInfoState();
    }
    void UpdateInfoState()
    {
        if (CrystalFarmSimple.instance != null)
        {
          // Runs only while a CrystalFarmSimple instance exists; otherwise the button keeps
          // whatever state it last had.
          buttonRoot.SetActive(adMoneyManaget!=null && adMoneyManaget.rewardedIsReady());
        }
    }

    void G_CollectCrystals()
    {
        // adMoneyManaget is assigned only in OnShow, so this handler relies on the frame having
        // been shown first.
        adMoneyManaget.ShowRewardedVideo();
        GameAnalytics.NewDesignEvent("G_CollectCrystals");
    }
}
