/*
 * Shows one player resource as an icon, an integer amount, a progress bar and a percentage label.
 * Each part is skipped when its reference is unassigned. OnNeedRefresh redraws the icon, the
 * amount and the bar at Start, when the user profile loads, and whenever a resource raises onUse.
 * Update rewrites the percentage every frame.
 */
using UnityEngine;

public class GUIPlayerResourceView : MonoBehaviour {

    [SerializeField]
    UILabel timerLabel;

    [SerializeField]
    PlayerResourcesInfo resourceInfo;

    [SerializeField]
    UILabel amountLabel;

    [SerializeField]
    UISlider progress;

    [SerializeField]
    UITexture resourceIcon;

    void OnNeedRefresh()
    {

        if (resourceIcon != null)
        {
            resourceIcon.mainTexture = resourceInfo.resourceInfo.LoadIcon();
            resourceIcon.Update(); 
        }

        if(amountLabel != null)
        {
            // The int cast truncates, so 12.9 shows as 12.
            amountLabel.text = ((int)resourceInfo.resourceAmount).ToString();
            amountLabel.MarkAsChanged(); 
        }

        if (progress != null)
        {
            // Slider value is the fraction of maxValue. For example, 30 of 120 gives 0.25.
            progress.sliderValue = resourceInfo.resourceAmount / resourceInfo.maxValue;
            progress.ForceUpdate(); 
        }
    }

    void Start()
    {
        OnNeedRefresh();
    }

    void OnResourceUsed(PlayerResourcesInfo obj) {
        OnNeedRefresh(); 
    }

    void OnNeedRefreshReal(int obj)
    {
        OnNeedRefresh(); 
    }


    void OnEnable()
    {
        UserProfile.OnUserProfileLoaded += OnNeedRefresh;
        // The handler ignores which resource was used, so use of any resource redraws this view.
        PlayerResourcesInfo.onUse += OnResourceUsed; 
    }

    void OnDisable()
    {
        UserProfile.OnUserProfileLoaded -= OnNeedRefresh;
        PlayerResourcesInfo.onUse -= OnResourceUsed; 
    }
    

    

    void Update()
    {
        if (timerLabel != null)
        {

           

            // Truncated after scaling. For example, 45 of 60 gives 75, and 59.9 percent shows 59.
            int _toPercent = (int)(resourceInfo.resourceAmount / resourceInfo.maxValue * 100);

            timerLabel.text = string.Format("{0}%", _toPercent);

        }
    }

}
