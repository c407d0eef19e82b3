/*
 * Level selection screen in two stages. OnShow shows the pack list built from DB. Picking a pack
 * either opens its levels or, when the pack is neither bought nor unlocked, shows the buy button
 * for it. Picking a level, reported through GUIStoryLineLevelListItem.onLevelSelect, stores it and
 * plays it straight away.
 */
using UnityEngine;

public class GUILevelSelectionFrame : NGUIFrame
{

  	/// <summary>
  	/// Loaded from DB on first use and reused on later shows and purchase results.
  	/// </summary>
  	StoryLineLevelPackInfo[] levelPacks;

    [SerializeField]
    GameObject gefaultTabActive;

    [SerializeField]
    GameObject levelPacksRoot;

    [SerializeField]
    GameObject levelsRoot;

    [SerializeField]
    GUIList _levelPackList;

    [SerializeField]
    GUIList _levelsList;

    [SerializeField]
    GUIBuyButtonBasic _buyButton;

    [SerializeField]
    NGUIFrameInfo riderOrAndJet;

    StoryLineLevelInfo lastSelected;

    bool readyToRestart = true;

    bool jetResDone = true;
    bool riderResDone = true;
	


	public void OnUpdateLevels(StoryLineLevelPackInfo obj)
	{
		// Bought or unlocked packs show their levels; locked ones keep the current tabs and point
		// the buy button at the pack.
		if (obj.IsBought || obj.IsUnlocked())
		{
			HideTabs();
			levelsRoot.SetActive(true);
			_levelsList.ForceUpdate(obj.levels);
            _levelsList.Reposition();
		}
		else
		{
			_buyButton.gameObject.SetActive(true);
			OnLockedItemSelected(obj);
			
		}
	}
	
    public void OnLevelSelected(StoryLineLevelInfo obj)
    {
        
			lastSelected = obj;
            lastSelected.PlayLevel(false);
    }

    void OnNoJetResourceToRide(StoryLineLevelInfo level, PriceResourceData jetRes, float diffJet)
	{
		
	}


     void OnNoRiderResourcesToRide(StoryLineLevelInfo level, PriceResourceData riderRes, float diffRider)
     { 
		 
    }
	
		void OnRiderHealBeforeRace(bool obj)
        {
            // Set from the rider heal result; the jet repair result below sets jetResDone the same
            // way.
            riderResDone = obj;
        }


     void OnJetRepairBeforeRace(bool obj)
     {
        jetResDone = obj;
     }

	void OnEnable()
    {
         StoryLineLevelInfo.onIncefitionOfJetResource += OnNoJetResourceToRide;
         GUIStoryLineLevelListItem.onLevelSelect += OnLevelSelected;

    }

    void OnDisable()
    {
         StoryLineLevelInfo.onIncefitionOfJetResource -= OnNoJetResourceToRide;
         GUIStoryLineLevelListItem.onLevelSelect -= OnLevelSelected;
       }

    /// <summary>
    /// Hides both tabs and the buy button so the caller can then enable exactly the view it needs.
    /// </summary>
    void HideTabs()
    {
        levelPacksRoot.SetActive(false);
        levelsRoot.SetActive(false);
        _buyButton.gameObject.SetActive(false);
    }

    public override void OnShow(object arg = null)
	 {
         HideTabs();
         gefaultTabActive.SetActive(true);
         if (levelPacks == null)
         {
             levelPacks = DB.ConvertToArray<StoryLineLevelPackInfo>(DB.GetDBItems<StoryLineLevelPackInfo>());
         }
         _levelPackList.ForceClear();
         _levelPackList.ForceUpdate(levelPacks);
         _levelPackList.Reposition();
	}

    void OnPurchaseResult()
    {
        if (levelPacks == null)
        {
            levelPacks = DB.ConvertToArray<StoryLineLevelPackInfo>(DB.GetDBItems<StoryLineLevelPackInfo>());
        }
        // Unlike OnShow, this does not clear the list before filling it again.
        _levelPackList.ForceUpdate(levelPacks);
        _levelPackList.Reposition();
    }

    void OnLockedItemSelected(PurchasebleItemInfo _item)
    {
        _buyButton.RefreshButtonInfo(_item);
    }

    void OnUnLockedItemSelected(JetSkiInfo _item)
    {

    }


}
