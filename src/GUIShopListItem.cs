/*
 * A shop row for one PlayerShopItemInfo. UpdateItem fills the icon, title, price and currency
 * icon. G_Byu raises onShopPurchase with the item and leaves the purchase to subscribers.
 */
using System;
using UnityEngine;

public class GUIShopListItem : GUIListItem
{
    [SerializeField]
    UILabel title;

    [SerializeField]
    UILabel price;

    [SerializeField]
    UITexture icon;

    [SerializeField]
    UITexture resourceicon;

    PlayerShopItemInfo purchItem;

    public static event Action<PlayerShopItemInfo> onShopPurchase; 

    public override void UpdateItem(object obj)
    {
        purchItem = (PlayerShopItemInfo)obj;

        icon.mainTexture = purchItem.LoadIcon();
        icon.MarkAsChanged(); 

        title.text = purchItem.Title;
        title.MarkAsChanged(); 

        price.text = purchItem.price.ToString();
        price.MarkAsChanged(); 

        // The as-cast yields null for a non-Texture2D icon, and then the currency icon keeps its
        // previous texture.
        Texture2D _resIcon = purchItem.PriceResource.LoadIcon() as Texture2D;

        if (_resIcon != null)
        {
            resourceicon.mainTexture = _resIcon;
            resourceicon.MarkAsChanged(); 
        }
    }



    public void G_Byu()
    {
        // With no subscribers, pressing the button does nothing.
        if (onShopPurchase != null)
            onShopPurchase(purchItem);
    }
}
