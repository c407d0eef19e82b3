/*
 * A button offering a fixed resource prize. It is hidden at Start, then each frame Update shows it
 * exactly while the UnityAdsModule found at Start reports IsReady. G_Show raises
 * onPlayerWantFreeMoney with the prize for subscribers to handle.
 */
using UnityEngine;
using System;

public class GetFreeMoneyButton : MonoBehaviour
{
    [SerializeField]
    UITexture resIcon;

    [SerializeField]
    UILabel resAmount;

    [SerializeField]
    GameObject buttonRoot;

    [SerializeField]
    PriceResourceData prizeResource;

    private UnityAdsModule adsModule;

    public static event Action<PriceResourceData> onPlayerWantFreeMoney;

    public void SetVisibility(bool isVisible)
    {
        buttonRoot.SetActive(isVisible);
        // While visible, the amount and icon are rewritten on every call, so the labels refresh
        // each frame.
        if (isVisible)
        {
            resAmount.text = prizeResource.amount.ToString();
            resIcon.mainTexture = prizeResource.resource.LoadIcon();
            resAmount.MarkAsChanged();
            resIcon.MarkAsChanged();
        }
    }

	
    
	void Awake(){
		
	}

	// Use this for initialization
	void Start () {
        SetVisibility(false);
        adsModule = GameObject.FindObjectOfType<UnityAdsModule>();
	}
	
	// Update is called once per frame
	void Update () {
		
	    // If no UnityAdsModule existed at Start, the button stays hidden.
	    if (adsModule != null){
			SetVisibility(adsModule.IsReady);
		}
	}

    public void G_Show()
    {
        if (onPlayerWantFreeMoney != null)
            onPlayerWantFreeMoney(prizeResource);
    }
}
