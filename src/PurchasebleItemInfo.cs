/*
 * A database item bought with one GameResourceInfo at a float price. Buy proceeds only when the
 * offered PlayerResourcesInfo wraps that same resource. Real currency is handed to onIAPPurchase;
 * otherwise UseResource spends the price. Its success callback marks the item bought, raises
 * onSuccesfullPurchase, calls OnBuy and records the purchase time.
 */
using System;
using UnityEngine;

[Serializable]
public class PurchasebleItemInfo : GameResourceInfo
{ 
	public float price;

    [SerializeField]
    GameResourceInfo priceResource;

    [SerializeField]
    string GPIAPKey;

    [SerializeField]
    string GCIAPKey;

	/// <summary>
	/// Auto-property, not serialized by Unity; set by the purchase success and fail callbacks.
	/// </summary>
	public bool IsBought{ get; set;}

    DateTime operationTime;
    public DateTime PurchaseTime{
        get{
            return operationTime;
        }
    }

	public bool fullVersionPack=true;

	public static event Action<float, PurchasebleItemInfo, PlayerResourcesInfo> onIAPPurchase;

	public string GetIAPKey(){

		
		return GPIAPKey;

	}

	public static event Action<PurchasebleItemInfo> onSuccesfullPurchase;

    public GameResourceInfo PriceResource{
        get{
            return priceResource;
        }
    }
	
	public virtual void OnBuy(){

	}

	/// <summary>
	/// Runs the success path without spending any resource.
	/// </summary>
	public void ForceSetPurchased(){
		OnPurchseSucces();
	}

	void OnPurchseSucces(){
		IsBought = true;
		if (onSuccesfullPurchase!=null)
			onSuccesfullPurchase(this);

		OnBuy();
        operationTime = DateTime.Now;
	}
	
	void OnPurchaseFail(){
		IsBought = false;
	}
	
	public virtual void Buy (PlayerResourcesInfo res)
	{
		if (res.resourceInfo == priceResource){
			if (res.IsRealCurrency){
				onIAPPurchase(price, this, res);
				return;
			}

            res.UseResource(price, OnPurchseSucces, OnPurchaseFail);
        }
	}
}
