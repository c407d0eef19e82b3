/*
 * Finish screen after a race. OnShow fills the results table from the GamePlayer array passed as
 * arg, then reads win, second place or loss from the scene's Ride. A winner gets the current
 * level's full reward list, second place gets half of the first reward only, and any other place
 * sees the lost view with no rewards. G_TakeRewards grants whatever OnShow left in dataRewards, so
 * OnShow must run first; the other buttons replay the current level or start the next one.
 */
using UnityEngine;
using System.Linq;
using GameAnalyticsSDK;
using System.Collections.Generic;

public class GUIFinishFrame : NGUIFrame
{
    
    [SerializeField]
    NGUIFrameInfo aksForNeededResources;
    
    [SerializeField]
    GUIList table;
   
    [SerializeField]
    GUIList rewardsTable;

    [SerializeField]
    GameObject rootWinner;

    [SerializeField]
    GameObject rootLost;

    [SerializeField]
    GameObject rewardsRoot;

    /// <summary>
    /// Set by OnShow and read by G_TakeRewards.
    /// </summary>
    PriceResourceData[] dataRewards;

    [SerializeField]
    GameObject restartButtonRoot;

    bool readyToRestart=true;

    public override void OnShow(object arg = null)
    {
        var ride = FindObjectOfType<Ride>();
        var players = arg as GamePlayer[];
        table.ForceUpdate(players);

        var winned = ride.isLocalPlayerWinner();
        var seconded = ride.GetLocalPlayer().finishPosition==2;
        
        dataRewards = StoryLineLevelInfo.GetCurrentLevel().GetRewards();
        rewardsRoot.SetActive(winned || seconded);
      
        if (winned)
        {
           rewardsRoot.SetActive(true);
        }
        else if (seconded)
        {
            // Keeps only the first reward entry, at half its amount: a reward of 100 becomes a
            // single entry of 50, and any further entries are dropped.
            var secondPlaceRewards = new List<PriceResourceData>();
            PriceResourceData p;
            p.resource = dataRewards[0].resource;
            p.amount = dataRewards[0].amount / 2f;
            secondPlaceRewards.Add(p);
            dataRewards = secondPlaceRewards.ToArray();
        }
        else
		 {
                rewardsRoot.SetActive(false);
        }
        if (winned || seconded)
        {
            rewardsTable.ForceUpdate2(dataRewards);
        }

        rootWinner.SetActive(winned || seconded);
        rootLost.SetActive(!winned && !seconded);
    }

    public void G_TakeRewards()
    {
        // Adds each entry to its resource, then marks the level as rewarded and clears the rewards
        // view.
        foreach (var v in dataRewards)
        {
            v.resource.AddResource(v.amount);
        }

        StoryLineLevelInfo.GetCurrentLevel().WasRewarded = true;

        rewardsTable.ForceClear();
        rewardsRoot.SetActive(false);
    }

    public void G_NextLevel()
    {
        var currentLevel = StoryLineLevelInfo.GetCurrentLevel();
        var nextLevel = currentLevel.nextLevel;
        // When the current level has no next level, nothing is loaded, but the event is still
        // logged.
        if (nextLevel != null)
        {
            nextLevel.PlayLevel(false);
        }
        GameAnalytics.NewDesignEvent("G_NextLevel");
    }

    public void G_RestartLevel()
    {
        StoryLineLevelInfo.GetCurrentLevel().PlayLevel(false);
        GameAnalytics.NewDesignEvent("G_RestartLevel");
    }
    
    public override void OnHide()
    {
      }
}
