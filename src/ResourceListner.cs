/*
 * Routes resource events to popups and drives resource restoring. While enabled, it listens for a
 * level's fuel shortfall and for missing real currency, and shows the matching popup. After each
 * frame's updates, it asks every restorable resource to check itself.
 */
using System;
using UnityEngine;

[Serializable]
public class ResourceListner : MonoBehaviour
{
    public GUIPopUpInfo moneyPopup;
    public GUIPopUpInfo fuelPopup;
    public PlayerResourcesInfo[] restorableResources;

    void CheckResourcesFullyRestored()
    {
        foreach (var res in restorableResources)
        {
            res.checkForRestore();
        }
    }

    void LateUpdate()
    {
        this.CheckResourcesFullyRestored();
    }

    /// <summary>
    /// The shortfall from canRide is shown as the popup text.
    /// </summary>
    void OnNoFuel(StoryLineLevelInfo arg1, PriceResourceData arg2, float shortfall)
    {
        // With no fuel popup assigned, the shortfall is only logged; a shortfall of 2.5 would read
        // "2.5".
        Debug.Log(">> ResListner try show popup window!");

        if (fuelPopup == null)
        {
            return;
        }

        var title = "Encificient Fuel";
        var content = shortfall.ToString();

        GUIHelperBasic.showPopUpMessage(this.fuelPopup, title, content);
    }

    void OnNoCurrency()
    {
        GUIHelperBasic.showPopUpMessage(this.moneyPopup, string.Empty, string.Empty);
    }

    void OnEnable()
    {
        StoryLineLevelInfo.onIncefitionOfJetResource += this.OnNoFuel;
        PlayerResourcesInfo.onNoRealCurrency += this.OnNoCurrency;
    }

    void OnDisable()
    {
        StoryLineLevelInfo.onIncefitionOfJetResource -= this.OnNoFuel;
        PlayerResourcesInfo.onNoRealCurrency -= this.OnNoCurrency;
    }
}
