/*
 * A shop item that applies a timed effect. Buying calls ActivateBuff, which records the start and
 * end times, sets IsActive, adds a one-off amount to a resource when one is set, and then calls
 * the OnActivate hook. checkNeedDeactivation compares the minutes elapsed since activation with
 * DurationMin. DeactivateBuff clears IsActive, runs OnDeactivate and resets IsBought. Subclasses
 * override the two empty hooks.
 */
using UnityEngine;

public class BuffInfo : PlayerShopItemInfo
{
    [Range(0,60)]
    public int resourceUnitRestoreMin;
    [Range(0,14000)]
    public float momentalResourceAdded;
    [SerializeField]
    PlayerResourcesInfo buffedResource;
    [Range(0.05f,1)]
    public float defenceMul = 1;
    [Range(1,10)]
    public float rewardMul = 1;
    [SerializeField]
    int DurationMin;

    System.DateTime activationTime;
    System.DateTime endeffectTime;

    public bool IsActive { get; set; }




    public void ActivateBuff()
    {
        Debug.Log(">> Buff Activated !");
        activationTime = System.DateTime.Now;
        endeffectTime = activationTime.AddMinutes(DurationMin);

        IsActive = true;

        // Only a positive amount is added, so zero skips the resource change entirely.
        if (momentalResourceAdded > 0)
        {
            Debug.Log(">> buffedResource : " + name + " added :" + momentalResourceAdded.ToString());            
            buffedResource.AddResource(momentalResourceAdded);           
        }
        OnActivate();
    }

    public bool checkNeedDeactivation()
    {
        System.TimeSpan elapsed =    System.DateTime.Now.Subtract(activationTime);
      
      // Strict greater-than: with DurationMin 10, it returns true only once more than 10 minutes
      // have passed since ActivateBuff.
      return  elapsed.TotalMinutes > DurationMin; 
    }

    public void DeactivateBuff()
    {
        IsActive = false;
        OnDeactivate();
        IsBought = false;
    }

    public override void OnBuy()
    {
        Debug.Log("OnBuy! Activate buff!");
        ActivateBuff();
    }

    public virtual void OnActivate()
    {
    }

    public virtual void OnDeactivate()
    {
    }
}
