/*
 * Holds a player resource as a database item: a float amount capped at maxValue that regenerates
 * with minutes elapsed since lastTimeUsed. Real-currency resources keep no amount here; add, use
 * and shortage calls are forwarded as static events for other code to handle. Spending goes
 * through UseResource, which on shortage reports the missing amount and calls the fail callback.
 * checkForRestore credits regenerated units and restarts the clock, and onUse follows amount
 * changes from add, use and restore.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ConsumableItemInfo : PurchasebleItemInfo
{

}

/// <summary>
/// Compared by reference in PurchasebleItemInfo.Buy to match a price with the player's resource.
/// </summary>
[System.Serializable]
public class GameResourceInfo : DBItem{

}

[System.Serializable]
public class PlayerResourcesInfo : DBItem
{	

	public static event Action<PlayerResourcesInfo, float> onResourceNeeded;

	public static event Action<PlayerResourcesInfo> onUse;

	public static event Action<int> onRealCurrencyUsed;
	
	public static event Action<int> onRealCurrencyAdded;

	public static event Action onNoRealCurrency;
	
	/// <summary>
	/// When true, amounts go to the onRealCurrency events instead of resourceAmount.
	/// </summary>
	public bool IsRealCurrency; //Indecates if this resource will be used as VC or RC

	public GameResourceInfo resourceInfo;

	public float resourceAmount;

	public float maxValue;

	/// <summary>
	/// Minutes per regenerated unit; unitsToRestore and checkForRestore divide by it.
	/// </summary>
	public float restoreOneUnitTime;

	[SerializeField]
	public DateTime lastTimeUsed;

	public DateTime nextTimeAdd;

    /// <summary>
    /// Acts only for real currency; other resources raise nothing.
    /// </summary>
    public void ForceCallNoResourceEvent(){
        if (IsRealCurrency){
            if (onNoRealCurrency!=null){
                onNoRealCurrency();
            }
            return;
        }
    }

    public float GetFullRestoreTime(){
        float missingUnits = maxValue-resourceAmount;
        return lastTimeUsed.Minute+restoreOneUnitTime*missingUnits;
    }

    /// <summary>
    /// Example: 30 minutes since last use at 10 minutes per unit gives 3. The result may be
    /// fractional and is not capped.
    /// </summary>
    public float unitsToRestore(DateTime t){
        float elapsedMinutes = (float)t.Subtract(lastTimeUsed).TotalMinutes;
        return elapsedMinutes/restoreOneUnitTime;
    }

    /// <summary>
    /// Once at least restoreOneUnitTime minutes have passed since lastTimeUsed, adds elapsed
    /// minutes divided by restoreOneUnitTime, fractions included, and restarts the clock. For
    /// example, 25 minutes at 10 per unit adds 2.5. The total is capped at maxValue.
    /// </summary>
    public void checkForRestore(){
		// When full, any excess is clamped and the clock is not reset, so time keeps counting from
		// lastTimeUsed.
		if (resourceAmount>= maxValue){
			resourceAmount = maxValue;
			return;
		}

        float elapsedMinutes = (float)DateTime.Now.Subtract(lastTimeUsed).TotalMinutes;
        if (elapsedMinutes>= restoreOneUnitTime){
            resourceAmount += elapsedMinutes/restoreOneUnitTime;
            if (resourceAmount>maxValue){
                resourceAmount = maxValue;
            }
			lastTimeUsed = DateTime.Now;
            if (onUse!=null){
                onUse(this);
            }
        }
        return;
    }    

    public Texture2D LoadIcon(){
        return resourceInfo.LoadIcon() as Texture2D;
    }

	public virtual bool canUse(){
		return resourceAmount>0;
	}

	public virtual void ForceUpdate(){
		if (onUse!=null){
			onUse(this);
		}
	}
	
    /// <summary>
    /// Real currency is rounded with Mathf.Round, which takes halves to even, so 2.5 becomes 2, and
    /// is only announced. Otherwise the amount is added, capped at maxValue, and onUse is raised
    /// without touching lastTimeUsed.
    /// </summary>
    public virtual void AddResource(float amountToAdd){
		if (IsRealCurrency){
            Debug.Log("-> call");
			int amount = (int)Mathf.Round(amountToAdd);
            Debug.Log("-> Check amount : "+amount);
            if (onRealCurrencyAdded !=null){
				onRealCurrencyAdded(amount);
			}
			return;
		}
        resourceAmount += amountToAdd;
        if (resourceAmount>maxValue){
            resourceAmount = maxValue;
        }
		if (onUse != null){
			onUse(this);
		}
		return;
    }

	/// <summary>
	/// Spends without a sufficiency check, clamping at 0, and restarts the restore clock.
	/// </summary>
	public virtual void ForceUse(float amount){
		if (IsRealCurrency){
			if (onRealCurrencyUsed!=null){
				onRealCurrencyUsed(Mathf.RoundToInt(amount));
			}
			return;
		}
		
		resourceAmount -= amount;
		if (resourceAmount<0){
			resourceAmount = 0;
		}
		lastTimeUsed = DateTime.Now;
		nextTimeAdd = DateTime.Now.AddMinutes(restoreOneUnitTime);	
		if (onUse!=null){
			onUse(this);
		}
	}
    /// <summary>
    /// Reports the shortfall: needing 5 while holding 3.5 reports 1.5. Real currency raises only
    /// onNoRealCurrency.
    /// </summary>
    public void CallCurrencyNeeded(int _amount){
        if (IsRealCurrency){
            if (onNoRealCurrency!=null){
                onNoRealCurrency();
            }
            return;
        }
        if (onResourceNeeded!=null){
            onResourceNeeded(this, _amount-resourceAmount);
        }
    }

    /// <summary>
    /// Fails if the result would go below 0. Amounts under 1 are raised to 1 before rounding, so
    /// 0.3 reports a need of 1, then onFailUse runs. On success it restarts the clock, subtracts,
    /// and calls onSuccesUse before onUse.
    /// </summary>
    public virtual void UseResource(float amountToUse, Action onSuccesUse = null, Action onFailUse = null){
        if ((resourceAmount-amountToUse)<0){

			if (amountToUse<1){
				amountToUse = 1;
			}

		    CallCurrencyNeeded(Mathf.RoundToInt(amountToUse));
		    if (onFailUse!=null){
			    onFailUse();
		    }
		    return;
        }
        else{
			lastTimeUsed = DateTime.Now;
            nextTimeAdd = DateTime.Now.AddMinutes(restoreOneUnitTime);	
            resourceAmount -= amountToUse;
            if (onSuccesUse!=null){
                onSuccesUse();
			}
			if (onUse!=null){
				onUse(this);
			}
			return;			
        }
    }
}
