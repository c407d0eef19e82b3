/*
 * Describes one story level and gates playing it. A level belongs to the pack whose name comes
 * before '@' in its own name, and takes its per-ride jet durability cost from that pack. PlayLevel
 * checks the lock and canRide, which raises onIncefitionOfJetResource with the shortfall. It then
 * spends the cost and loads the scene named after the level. GetCurrentLevel looks the level up by
 * the loaded scene name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoryLineLevelInfo : ILockable
{
    public bool WasRewarded
    {
        get
        {
            var fieldName = string.Format("{0}@{1}", this.name, "rewarded");
            return PlayerPrefs.GetInt(fieldName, 0) > 0;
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

    public int ID;
    public StoryLineLevelInfo nextLevel;
    public float raceTime;
    public int maxPlayersOnLevel = 3;

    public PriceResourceData jetDurabilityPerRide
    {
        get
        {
            return GetParentLevelPack().jetDurabilityPerRide;
        }
    }

    public int MaxBots
    {
        get { return this.maxPlayersOnLevel - 1; }
    }

    public static event Action<StoryLineLevelInfo, PriceResourceData, float> onIncefitionOfJetResource;
    public static event Action onPlayLevelSucces;
    public static event Action onPlayLevelFail;

    public static StoryLineLevelPackInfo getParentLevelPack(StoryLineLevelInfo _level)
    {
        var packName = getLevelPackName(_level);
        return DB.GetDBItem(packName) as StoryLineLevelPackInfo;
    }

    /// <summary>
    /// "Pack@Level2" yields "Pack". A name with no '@' yields the whole name, since Split always
    /// returns at least one part.
    /// </summary>
    public static string getLevelPackName(StoryLineLevelInfo level)
    {
        var parts = level.name.Split('@');

        if (parts.Length > 0)
        {
            return parts[0];
        }

        return String.Empty;
    }

    public StoryLineLevelPackInfo GetParentLevelPack()
    {
        var packName = getLevelPackName(this);
        return DB.GetDBItem(packName) as StoryLineLevelPackInfo;
    }

    bool canRide()
    {
        if (this.jetDurabilityPerRide.resource == null)
        {
            return true;
        }

        var result = this.jetDurabilityPerRide.resource.resourceAmount >= this.jetDurabilityPerRide.amount;

        if (result == false)
        {
            // For a cost of 10 with 4 left, the event reports a shortfall of 6.
            var shortfall = this.jetDurabilityPerRide.amount - this.jetDurabilityPerRide.resource.resourceAmount;
            Debug.Log("Jet Ski is too broken to ride this level - > subscibe event to buy jet Repair");
            if (onIncefitionOfJetResource != null)
            {
                onIncefitionOfJetResource.Invoke(this, this.jetDurabilityPerRide, shortfall);
            }
        }

        return result;
    }



    public void PlayLevel(bool skipCheck)
    {
        if (skipCheck == true)
        {
            Application.LoadLevel(this.name);
        }
        else
        {
            // The cost is spent through UseResource, and the load is requested right after without
            // waiting on its success or fail events.
            if (this.isUnlocked && this.canRide())
            {
                if (this.jetDurabilityPerRide.resource != null)
                {
                    jetDurabilityPerRide.resource.UseResource(jetDurabilityPerRide.amount, onPlayLevelSucces, onPlayLevelFail);
                }


                LevelLoaderModule.Instance.LoadLevel(this.name);
            }
        }

    }

    public PriceResourceData[] GetRewards()
    {
        var parentPack = this.GetParentLevelPack();
        var levelCount = parentPack.levels.Length;

        var result = new List<PriceResourceData>();
        foreach (var rewardEntity in parentPack.BasePlayerReward)
        {
            PriceResourceData newData;
            newData.resource = rewardEntity.resource;
            // ID is set by the pack's levels getter, which runs just above. With a base of 300
            // over 3 levels, level 2 earns 300/3*2 = 200.
            newData.amount = (rewardEntity.amount / levelCount) * this.ID;
            result.Add(newData);
        }

        return result.ToArray();
    }

    public static StoryLineLevelInfo GetCurrentLevel()
    {
        return DB.GetDBItem(Application.loadedLevelName) as StoryLineLevelInfo;
    }
}
