/*
 * Rider customization screen. OnShow rebuilds the list of RiderInfo items from DB and puts the
 * scene's PlayerCustomisation into rider mode. Hide and GUIHelperBasic.onGuiBackFrame both call
 * FinishCustomize. A purchase result rebuilds the list and logs a design event, and item selection
 * refreshes the buy button.
 */
using UnityEngine;

public class GUIRiderCustomizationFrame : NGUIFrame
{

    [SerializeField]
    GUIBuyButtonBasic buyButton;

    [SerializeField]
    PlayerCustomisation customization;

    [SerializeField]
    GUIList listBody;



    private void OnFinishCustomize()
    {
        customization.FinishCustomize();
    }

    private void OnEnable()
    {
        GUIHelperBasic.onGuiBackFrame += OnFinishCustomize;
    }

    private void OnDisable()
    {
        GUIHelperBasic.onGuiBackFrame -= OnFinishCustomize;
    }

    public override void OnShow(object arg = null)
    {
        Refresh();
    }

    public override void OnHide()
    {
        // Looks up the scene instance again rather than relying on the one stored by Refresh.
        customization = FindObjectOfType<PlayerCustomisation>();
        customization.FinishCustomize();
    }

    private void Refresh()
    {
        customization = FindObjectOfType<PlayerCustomisation>();
        listBody.ForceClear();
        listBody.ForceUpdate(DB.ConvertToArray<RiderInfo>(DB.GetDBItems<RiderInfo>()));
        listBody.Reposition();
        // Called only after the list is rebuilt and repositioned.
        customization.CustomizeRider();
    }

    void OnPurchaseResult()
    {
        Refresh();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("OnPurchaseResult");
    }


    void OnLockedItemSelected(PurchasebleItemInfo _item)
    {
        buyButton.RefreshButtonInfo(_item);
    }

    void OnUnLockedItemSelected(PurchasebleItemInfo _item)
    {
        buyButton.RefreshButtonInfo(_item);
    }
}
