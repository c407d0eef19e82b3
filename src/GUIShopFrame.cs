/*
 * Shop frame that listens to GUIShopListItem.onShopPurchase while enabled; its purchase handlers
 * and its show and hide hooks contain no code.
 */
using UnityEngine;

public class GUIShopFrame : NGUIFrame {

    void OnIAPPurchase(PlayerShopItemInfo obj)
    {
        
    }

    void OnItemReourcePurchase(PlayerShopItemInfo obj)
    {
        
    }

    void OnEnable()
    {
        GUIShopListItem.onShopPurchase += OnIAPPurchase;
    }

    void OnDisable()
    {
        GUIShopListItem.onShopPurchase -= OnIAPPurchase;
        
    }

   

    public override void OnShow(object arg = null)
    {
 
    }

    public override void OnHide()
    {
   
    }
}
