/*
 * Jet ski customization screen. OnShow rebuilds the list of JetSkiInfo items from DB, puts the
 * scene's PlayerCustomisation into jet mode and sets three stat sliders from the current jet.
 * Leaving through hide or GUIHelperBasic.onGuiBackFrame calls FinishCustomize. A purchase result
 * rebuilds the list, and selecting an item refreshes the buy button.
 */
using UnityEngine;

public class GUIJetCustomizationFrame : NGUIFrame
{

    [SerializeField]
    GUIBuyButtonBasic buyButton;

    [SerializeField]
    PlayerCustomisation customization;

    [SerializeField]
    GUIList listBody;

    [SerializeField]
	UISlider maxSpeed;
	
	[SerializeField]
	UISlider jumpForce;
	
	[SerializeField]
	UISlider speedUp;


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
		
	void RefreshJetStats(JetSkiInfo currentJetInfo)
	{
		var stat=currentJetInfo.jetstats;
		
		// Each slider is set and then force-updated so the new value is drawn at once.
		maxSpeed.sliderValue=stat.getMaxSpeedProgressValue();
		maxSpeed.ForceUpdate();
		speedUp.sliderValue=stat.getSpeedUpProgressValue();
    speedUp.ForceUpdate();
		jumpForce.sliderValue=stat.getJumpForceProgressValue();
    jumpForce.ForceUpdate();
	}

    /// <summary>
    /// Replaces the serialized customization with the scene instance. CustomizeJetSki runs before
    /// the stats are read, so currentJetInfo is the jet being customized.
    /// </summary>
    private void Refresh()
    {
        customization = FindObjectOfType<PlayerCustomisation>();
        listBody.ForceClear();
        listBody.ForceUpdate(DB.ConvertToArray<JetSkiInfo>(DB.GetDBItems<JetSkiInfo>()));
        listBody.Reposition();
        customization.CustomizeJetSki();
		RefreshJetStats(customization.currentJetInfo);
    }

    public override void OnHide()
    {
        // Relies on the customization found by the last Refresh.
        customization.FinishCustomize();
    }

    void OnPurchaseResult()
    {
        Refresh();
    }


    void OnLockedItemSelected(PurchasebleItemInfo _item)
    {
        buyButton.RefreshButtonInfo(_item);
    }

    void OnUnLockedItemSelected(JetSkiInfo _item)
    {
        buyButton.RefreshButtonInfo(_item);
    }


}
