/*
 * A persistent single instance that completes shop purchases. It listens to
 * GUIShopListItem.onShopPurchase while enabled and buys the item with the player resource that
 * matches its PriceResource.
 */
using UnityEngine;
using System.Linq;

public class PurchasesListner : MonoBehaviour
{
    public static PurchasesListner Instance;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;

            DontDestroyOnLoad(gameObject);
        }
    }

    void OnIAPPurchase(PlayerShopItemInfo obj)
    {
        // First throws InvalidOperationException if no PlayerResourcesInfo in DB has this
        // resourceInfo.
        PlayerResourcesInfo res = DB.GetDBItems<PlayerResourcesInfo>().Where(t => t.resourceInfo == obj.PriceResource).First();
        Debug.Log("Purchase Item -> " + obj.name + "of type" + obj.GetType());
        obj.Buy(res);
    }

    void OnEnable()
    {
        GUIShopListItem.onShopPurchase += OnIAPPurchase;
    }

    void OnDisable()
    {
        GUIShopListItem.onShopPurchase -= OnIAPPurchase;
    }


}
