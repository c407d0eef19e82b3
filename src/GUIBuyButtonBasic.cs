using UnityEngine;
using System.Linq;

/// <summary>
/// This is general buy Button. 
/// If you want tou use it you have to follow ne simple rules:
/// - add to the sendmessageup to your panel behaviour class:
/// - add to the hierarchy one-to-one package for items you want to buy, with dependencies to objects.
/// - object can be riders, jetskis, resources, and so on. By default our system provide methods to buy
/// riders and jetskis. Just plce it to the class OnPurchaseResult and get parameter result of async buy
/// operation.
/// 
/// </summary>

public class GUIBuyButtonBasic : MonoBehaviour
{
    /// <summary>
    /// Set by RefreshButtonInfo. G_Purchase requires it to be set.
    /// </summary>
    PurchasebleItemInfo last_item;

    [SerializeField]
    GameObject rootButton;

    [SerializeField]
    UILabel price;

    [SerializeField]
    UITexture resourcePriceIcon;

    public void Hide()
    {
        rootButton.SetActive(false);
    }

    void OnSuccesfullPurchase(GameResourceInfo obj)
    {
        rootButton.SetActive(false);
        last_item = null;
        // Lets the owning panel refresh after a purchase attempt.
        SendMessageUpwards("OnPurchaseResult", SendMessageOptions.DontRequireReceiver);
    }

    void OnFailedPurchase(GameResourceInfo obj)
    {
        last_item = null;
        SendMessageUpwards("OnPurchaseResult", SendMessageOptions.DontRequireReceiver);
    }

    void OnEnable()
    {
        PurchasebleItemInfo.onSuccesfullPurchase += OnSuccesfullPurchase;
        PurchasebleItemInfo.onSuccesfullPurchase += OnFailedPurchase;
    }

    void OnDisable()
    {
        PurchasebleItemInfo.onSuccesfullPurchase -= OnSuccesfullPurchase;
        PurchasebleItemInfo.onSuccesfullPurchase -= OnFailedPurchase;
    }



    // Use this for initialization
    void Awake()
    {
        rootButton.SetActive(false);
    }



    public void RefreshButtonInfo(PurchasebleItemInfo _item)
    {
        // Only unbought, priced items get a button. Free or bought items hide it.
        if (_item != null && _item.IsBought == false && _item.price > 0)
        {
            rootButton.SetActive(true);
            resourcePriceIcon.mainTexture = _item.PriceResource.LoadIcon();
            price.text = _item.price.ToString();
            last_item = _item;
        }
        else
        {
            rootButton.SetActive(false);
        }
    }

    public virtual void G_Purchase()
    {
        
        // Pays with the player's resource that matches the item's price currency. First throws if
        // no such resource exists.
        PlayerResourcesInfo _res = DB.GetDBItems<PlayerResourcesInfo>().Where(t => t.resourceInfo == last_item.PriceResource).First();
        last_item.Buy(_res);
    }
}
