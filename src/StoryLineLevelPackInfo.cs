/*
 * Purchasable level pack that finds its levels by name prefix and decides when it is unlocked and
 * completed. Its levels getter finds and numbers the levels on each call. The pack is completed
 * only when every level is completed, and Complete announces the pack reward while WasRewarded is
 * unset.
 */
using UnityEngine;
using System;
using System.Linq;

public class StoryLineLevelPackInfo : PurchasebleItemInfo,ICompletable {

    public bool WasRewarded
    {
        get
        {
            var fieldName = string.Format("{0}@{1}", this.name, "rewarded");
            return PlayerPrefs.GetInt(fieldName,0) > 0;    
        }
        set
        {
            var fieldName = string.Format("{0}@{1}", this.name, "rewarded");
            var intValue = 0;
            if (value == true)
            {
                intValue = 1;
            }

            PlayerPrefs.SetInt(fieldName, intValue);
        }
    }


    public PriceResourceData jetDurabilityPerRide;
    [SerializeField]
    PriceResourceData[] basePlayerReward;
    public PriceResourceData[] BasePlayerReward
    {
        get { return this.basePlayerReward; }
    }

    [SerializeField]
    PriceResourceData levelPackCompleteReward;
    public float perLevelMultiplier = 0.75f;

    public static event Action<StoryLineLevelPackInfo, PriceResourceData> onLevelPackComplete;

    /// <summary>
    /// A pack with no levels counts as completed.
    /// </summary>
    public bool IsCompleted()
    {
        return levels.All(l => l.IsCompleted());
    }


    public void Complete()
    {
        // This method does not set WasRewarded, so the event fires on every call until it is set.
        if (this.WasRewarded == false)
        {
            Debug.Log("Level pack was completed - > subscibe event to reward player");
            if (onLevelPackComplete != null)
            {
                onLevelPackComplete.Invoke(this, this.levelPackCompleteReward);
            }
        }
    }

    public StoryLineLevelInfo[] levels
    {
        get
        {
            var allStoryLevels = DB.GetDBItems<StoryLineLevelInfo>();
            // Level names start with their pack's name and '@', as getLevelPackName reads them.
            var currentLevelsPack = allStoryLevels.Where(l => l.name.StartsWith(this.name + "@"));

            // Numbering restarts at 1 on each read and follows DB order, overwriting the levels'
            // ID fields.
            int count = 1;
            foreach (var level in currentLevelsPack)
            {
                level.ID = count++;
            }

            return DB.ConvertToArray<StoryLineLevelInfo>(currentLevelsPack);
        }
    }

    [SerializeField]
    StoryLineLevelPackInfo[] lockItems;

    public bool IsUnlocked()
    {
        // Free packs are always unlocked, and paid packs once bought. Otherwise every pack in
        // lockItems must be completed, and an empty lockItems array unlocks the pack at once.
        var result = (this.IsBought == true && this.price > 0f || this.price == 0f);

        if (this.lockItems == null)
        {
            return result;
        }

        return result || this.lockItems.All(levelPack => levelPack.IsCompleted());
    }

}
