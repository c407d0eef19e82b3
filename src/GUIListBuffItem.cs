/*
 * A list row fed a KeyValuePair of price data and a float. UpdateItem keeps the key, writes the
 * float into the title, and finds the scene's GUIRiderJetHealPopUp.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIListBuffItem : GUIListItem
{
    [SerializeField]
    UILabel title;

    [SerializeField]
    UILabel price;

    [SerializeField]
    UITexture resourceicon;

    PriceResourceData purchItem;

    GUIRiderJetHealPopUp resourceListner;


    public override void UpdateItem(object obj)
    {
        resourceListner = FindObjectOfType<GUIRiderJetHealPopUp>();
        // Unboxing throws InvalidCastException if obj is not exactly this pair type.
        KeyValuePair<PriceResourceData, float> _val = (KeyValuePair<PriceResourceData, float>)obj;

       purchItem = _val.Key;

       title.text = _val.Value.ToString();
       title.MarkAsChanged();       
    }

}
