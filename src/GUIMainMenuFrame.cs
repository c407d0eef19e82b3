/*
 * Main menu. Each button logs a design event with its own name and then opens the frame assigned
 * to it in the inspector: level packs for play, rider or jet customization, settings, or the
 * social screen. Show and hide just defer to the NGUIFrame base.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GUIMainMenuFrame : NGUIFrame
{
    [SerializeField]
    NGUIFrameInfo riderCustomizationFrame;

    [SerializeField]
    NGUIFrameInfo jetCustomization;

    [SerializeField]
    NGUIFrameInfo levelPackSelectionFrame;

    [SerializeField]
    NGUIFrameInfo socialScreenFrame;

    [SerializeField]
    NGUIFrameInfo settingsFrameInfo;


    /// <summary>
    /// The event is logged before the frame is shown.
    /// </summary>
    public void G_Play()
    {
        GameAnalytics.NewDesignEvent("G_Play");
        NGUIFrame.Show(levelPackSelectionFrame);
       
    }

    public void G_RiderCustomization()
    {
        GameAnalytics.NewDesignEvent("G_RiderCustomization");
        NGUIFrame.Show(riderCustomizationFrame);
       
    }

    public void G_JetCustomization()
    {
        GameAnalytics.NewDesignEvent("G_JetCustomization");
        NGUIFrame.Show(jetCustomization);
      
    }

    public void G_DisplayOptions()
    {
        GameAnalytics.NewDesignEvent("G_DisplayOptions");
        NGUIFrame.Show(settingsFrameInfo);
        

    }



    public void G_ShareScreenView()
    {
        GameAnalytics.NewDesignEvent("G_ShareScreenView");
        NGUIFrame.Show(socialScreenFrame);

    }

    public override void OnShow(object arg = null)
    {
        base.OnShow(arg);

 
    }

    public override void OnHide()
    {
        base.OnHide();
    }

}
