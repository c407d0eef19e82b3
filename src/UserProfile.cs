/*
 * Keeps one PlayerData in memory and stores it as JSON in PlayerPrefs under "PlayerDataProfile@"
 * plus profileVersionKey. Load writes a default profile when that key is empty, then parses it.
 * SyncronizeItemsFromProfile then resets every DB item and applies the saved amounts, last-use
 * times, completed levels and bought flags. Purchase, level-completion, resource-use, win and loss
 * events update the in-memory data and call Save, which rewrites the whole JSON. The lists hold
 * "name#value" strings, with numbers and dates written and read in the invariant culture.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The serialized profile. isBought holds plain item names. isCompleted holds "name#raceTime",
/// playerResourcesAmount "name#amount" and playerResourcesUsed "name#lastTimeUsed".
/// </summary>
[System.Serializable]
public class PlayerData
{
    public string PlayerName;
    public string FacebookID;
    public string GooglePlayID;
    public string GameCenterID;

    public string jetData;
    public string riderData;

    /// <summary>
    /// Of these counters, UserProfile updates only racesWin and racesLost.
    /// </summary>
    public int racesWin = 0;
    public int racesLost = 0;
    public int totalRacesPlayed = 0;
    public int friendsInvited = 0;

    public int moneyEarnedWithAds = 0;

    public List<string> isBought;
    public List<string> isCompleted;
    public List<string> playerResourcesAmount;
    public List<string> playerResourcesUsed;

    public PlayerData()
    {
        PlayerName = "Player 1";
        FacebookID = string.Empty;
        GooglePlayID = string.Empty;
        GameCenterID = string.Empty;
        jetData = "J1";
        riderData = "Adam";
        racesWin = 0;
        racesLost = 0;
        totalRacesPlayed = 0;
        friendsInvited = 0;
        moneyEarnedWithAds = 0;

        playerResourcesAmount = new List<string>();
        playerResourcesUsed = new List<string>();
        isBought = new List<string>();
        isCompleted = new List<string>();
    }
}

[System.Serializable]
public class UserProfile : MonoBehaviour
{
    public bool IsReady;
    /// <summary>
    /// Set in every Awake with no duplicate check, so the last UserProfile to wake is the one held
    /// here.
    /// </summary>
    public static UserProfile instance;

    public JetSkiInfo defaultJetData;
    public RiderInfo defaultRiderData;
    public string defaultPlayerName;
    public PlayerResourcesInfo[] defaultPlayerResources;

    PlayerData localPlayerData;
    [SerializeField]
    private string profileVersionKey = "5";
    public static event System.Action OnUserProfileLoaded;
    public static event System.Action OnUserProfileSaved;

    public PlayerData GetPlayerData()
    {
        return localPlayerData;
    }

    public string FB_ID
    {
        get { return localPlayerData.FacebookID; }
        set { localPlayerData.FacebookID = value; }
    }

    public string GP_ID
    {
        get { return localPlayerData.GooglePlayID; }
        set { localPlayerData.GooglePlayID = value; }
    }

    /// <summary>
    /// Looks up the item by its stored name and gives null if it is not a JetSkiInfo; the setter
    /// stores only value.name.
    /// </summary>
    public JetSkiInfo JetData
    {
        get
        {
            return DB.GetDBItem(localPlayerData.jetData) as JetSkiInfo;
        }

        set
        {
            localPlayerData.jetData = value.name;
        }
    }

    public RiderInfo RiderData
    {
        get
        {
            return DB.GetDBItem(localPlayerData.riderData) as RiderInfo;
        }

        set
        {
            localPlayerData.riderData = value.name;
        }
    }

    public string deviceID
    {
        get
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }

    public string playerName
    {
        get
        {
            return localPlayerData.PlayerName;
        }
        set
        {
            localPlayerData.PlayerName = value;
        }
    }

    /// <summary>
    /// Reads any PlayerPrefs key as JSON and maps it onto a PlayerData without touching the
    /// instance.
    /// </summary>
    public static PlayerData GetFromString(string profileLocalKey)
    {
        string profileJSON = PlayerPrefs.GetString(profileLocalKey, string.Empty);
        return LitJson.JsonMapper.ToObject<PlayerData>(profileJSON);
    }

    /// <summary>
    /// Builds the first-run profile from inspector defaults. Each default resource adds one amount
    /// entry and one used entry; a resource named "Gas" with amount 100 gives "Gas#100".
    /// defaultJetData and defaultRiderData must be assigned.
    /// </summary>
    string GetDefaultProfile()
    {
        PlayerData pdata = new PlayerData();
        pdata.PlayerName = defaultPlayerName;
        pdata.jetData = defaultJetData.name;
        pdata.riderData = defaultRiderData.name;

        pdata.playerResourcesAmount = new List<string>();
        pdata.playerResourcesUsed = new List<string>();

        foreach (PlayerResourcesInfo info in defaultPlayerResources)
        {
            pdata.playerResourcesAmount.Add(FormatItemForSave(info.name, info.resourceAmount.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            pdata.playerResourcesUsed.Add(FormatItemForSave(info.name, info.lastTimeUsed.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        pdata.isBought = new List<string>();
        pdata.isCompleted = new List<string>();

        // Returns only the JSON; Load is what writes it to PlayerPrefs.
        return LitJson.JsonMapper.ToJson(pdata);
    }

    public void Load()
    {
        string profileJSON = PlayerPrefs.GetString("PlayerDataProfile@" + profileVersionKey, string.Empty);
        if (profileJSON == null || profileJSON == string.Empty)
        {
            // On first run the nested Load parses, syncs and raises OnUserProfileLoaded. This call
            // then syncs and raises the event a second time.
            PlayerPrefs.SetString("PlayerDataProfile@" + profileVersionKey, GetDefaultProfile());
            Load();
        }
        else
        {
            // The new PlayerData is replaced at once by the parsed profile.
            localPlayerData = new PlayerData();
            localPlayerData = GetFromString("PlayerDataProfile@" + profileVersionKey);
        }

        SyncronizeItemsFromProfile(localPlayerData);

        if (OnUserProfileLoaded != null)
            OnUserProfileLoaded();
    }

    public void AddPurchase(PurchasebleItemInfo item)
    {
        // An item already in the list is ignored and triggers no Save.
        if (!localPlayerData.isBought.Contains(item.name))
        {
            localPlayerData.isBought.Add(item.name);
            Save();
        }
    }

    string FormatItemForSave(string key, string _value)
    {
        // ("Gas", "100") becomes "Gas#100"; SyncronizeItemsFromProfile splits on the same '#'.
        return string.Format("{0}#{1}", key, _value);
    }

    public void AddCompletedLevel(ILockable _item)
    {
        // Entries are stored as "name#time", so a level completed again keeps its first entry. info
        // is null for any ILockable that is not a StoryLineLevelInfo.
        StoryLineLevelInfo info = _item as StoryLineLevelInfo;
        if (!localPlayerData.isCompleted.Any(it => it.StartsWith(_item.name + "#")))
        {
            // info.raceTime is read here, so an ILockable that is not yet completed must be a
            // StoryLineLevelInfo.
            localPlayerData.isCompleted.Add(FormatItemForSave(_item.name, info.raceTime.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            Save();
        }
    }

    /// <summary>
    /// Clears every DB item first, so items missing from the profile end up unbought, not
    /// completed, at amount 0 and with a default DateTime.
    /// </summary>
    void ResetItems()
    {
        foreach (PurchasebleItemInfo pitem in DB.GetDBItems<PurchasebleItemInfo>())
        {
            pitem.IsBought = false;
        }

        foreach (StoryLineLevelInfo sitem in DB.GetDBItems<StoryLineLevelInfo>())
        {
            sitem.ResetCopmletionState();
        }

        foreach (PlayerResourcesInfo resource in DB.GetDBItems<PlayerResourcesInfo>())
        {
            resource.resourceAmount = 0;
            resource.lastTimeUsed = new System.DateTime();
        }
    }

    void SyncronizeItemsFromProfile(PlayerData _plData)
    {
        // A null profile leaves DB items as they are. Names that DB does not know, or that belong
        // to another item type, are skipped.
        if (_plData != null)
        {

            ResetItems();

            foreach (string resAmount in _plData.playerResourcesAmount)
            {
                // Each entry needs one '#'; a name containing '#' or a value that does not parse
                // throws. Values are written and parsed in the invariant culture.
                var parts = resAmount.Split('#');
                var itemName = parts[0];
                var itemPropValue = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                var item = DB.GetDBItem(itemName) as PlayerResourcesInfo;
                if (item != null)
                    item.resourceAmount = itemPropValue;
            }

            foreach (string resUsedDate in _plData.playerResourcesUsed)
            {
                var parts = resUsedDate.Split('#');
                var itemName = parts[0];
                // The invariant culture matches the ToString(InvariantCulture) used when the time
                // was written.
                var itemPropValue = System.DateTime.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                var item = DB.GetDBItem(itemName) as PlayerResourcesInfo;
                if (item != null)
                    item.lastTimeUsed = itemPropValue;
            }

            foreach (string completedStoryLineLevelName in _plData.isCompleted)
            {
                var parts = completedStoryLineLevelName.Split('#');
                var itemName = parts[0];
                var itemPropValue = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                var item = DB.GetDBItem(itemName) as StoryLineLevelInfo;
                if (item != null)
                {
                    // raceTime is set before RestoreStateFromProfile, so the saved time is already
                    // in place when that call runs.
                    item.raceTime = itemPropValue;
                    item.RestoreStateFromProfile();
                }
            }

            foreach (string purchasedItemName in _plData.isBought)
            {
                var item = DB.GetDBItem(purchasedItemName) as PurchasebleItemInfo;
                if (item != null)
                    item.IsBought = true;
            }
        }
    }

    /// <summary>
    /// Rewrites the whole profile under the current key, and PlayerPrefs.Save flushes it to storage
    /// at once.
    /// </summary>
    public void Save()
    {
        string JsonContents = LitJson.JsonMapper.ToJson(localPlayerData);
        PlayerPrefs.SetString("PlayerDataProfile@" + profileVersionKey, JsonContents);
        PlayerPrefs.Save();

        if (OnUserProfileSaved != null)
            OnUserProfileSaved();
    }

    /// <summary>
    /// Saves a last time on quit, so in-memory changes are written out.
    /// </summary>
    void OnApplicationQuit()
    {
        Save();
    }

    void OnSuccesfulPurchase(PurchasebleItemInfo obj)
    {
        AddPurchase(obj);
    }

    void OnCompleteLockableEvent(ILockable obj)
    {
        AddCompletedLevel(obj);
    }

    /// <summary>
    /// Updates or adds both the used-time entry and the amount entry for the resource, then saves
    /// once. With ["Gas#3"] and Gas now at amount 2, the entry becomes "Gas#2", and every entry
    /// with that name is overwritten.
    /// </summary>
    void OnPlayerUsedResource(PlayerResourcesInfo obj)
    {
        var itemToSave = FormatItemForSave(obj.name, obj.lastTimeUsed.ToString(System.Globalization.CultureInfo.InvariantCulture));
        int cnt = 0;
        // Entries are matched on the name before '#', so a name inside another name is not mixed up.
        localPlayerData.playerResourcesUsed.ForEach(it => { if (it.StartsWith(obj.name + "#")) { cnt++; } });

        if (cnt == 0)
            localPlayerData.playerResourcesUsed.Add(itemToSave);
        else
        {
            // When cnt is above 0, each matching entry is replaced in place, so the list order
            // stays the same.
            for (int i = 0; i < localPlayerData.playerResourcesUsed.Count; i++)
            {
                string it = localPlayerData.playerResourcesUsed[i];
                if (it.StartsWith(obj.name + "#"))
                {
                    localPlayerData.playerResourcesUsed[i] = itemToSave;
                }
            }
        }

        itemToSave = FormatItemForSave(obj.name, obj.resourceAmount.ToString(System.Globalization.CultureInfo.InvariantCulture));
        cnt = 0;
        localPlayerData.playerResourcesAmount.ForEach(it => { if (it.StartsWith(obj.name + "#")) { cnt++; } });

        if (cnt == 0)
            localPlayerData.playerResourcesAmount.Add(itemToSave);
        else
        {
            for (int i = 0; i < localPlayerData.playerResourcesAmount.Count; i++)
            {
                string it = localPlayerData.playerResourcesAmount[i];
                if (it.StartsWith(obj.name + "#"))
                {
                    localPlayerData.playerResourcesAmount[i] = itemToSave;
                }
            }
        }
        Save();
    }

    /// <summary>
    /// IsReady is never set to true, so CreateOrLoad always calls Load.
    /// </summary>
    void Awake()
    {
        IsReady = false;
        instance = this;
    }

    /// <summary>
    /// Runs from Start and again on AppModules.onModulesLoaded, so Load can run more than once.
    /// Each run re-reads PlayerPrefs and replaces localPlayerData.
    /// </summary>
    void CreateOrLoad()
    {
        if (IsReady)
        {
            OnUserProfileLoaded();
            return;
        }

        Load();
    }

    void Start()
    {
        CreateOrLoad();
    }

    /// <summary>
    /// Counts the result, then saves; totalRacesPlayed is not changed here.
    /// </summary>
    public void WriteWinOrLostStatistics(bool isPlayerWin)
    {
        if (isPlayerWin)
            GetPlayerData().racesWin++;
        else
            GetPlayerData().racesLost++;
        Save();
    }

    void OnLocalPlayerWin(GamePlayer obj)
    {
        WriteWinOrLostStatistics(true);
    }

    void OnLocalPlayerLost(GamePlayer obj)
    {
        WriteWinOrLostStatistics(false);
    }

    /// <summary>
    /// Each subscription is removed in OnDisable, so the static events do not call a disabled or
    /// destroyed profile. Because OnEnable runs before Start, the module-load hook is already in
    /// place when CreateOrLoad first runs.
    /// </summary>
    void OnEnable()
    {
        Ride.onLocalPlayerWin += OnLocalPlayerWin;
        Ride.onLocalPlayerLost += OnLocalPlayerLost;

        AppModules.onModulesLoaded += CreateOrLoad;

        PurchasebleItemInfo.onSuccesfullPurchase += OnSuccesfulPurchase;
        ILockable.OnCompleteEvent += OnCompleteLockableEvent;
        PlayerResourcesInfo.onUse += OnPlayerUsedResource;
    }

    void OnDisable()
    {
        Ride.onLocalPlayerWin -= OnLocalPlayerWin;
        Ride.onLocalPlayerLost -= OnLocalPlayerLost;
        AppModules.onModulesLoaded -= CreateOrLoad;
        PurchasebleItemInfo.onSuccesfullPurchase -= OnSuccesfulPurchase;
        ILockable.OnCompleteEvent -= OnCompleteLockableEvent;
        PlayerResourcesInfo.onUse -= OnPlayerUsedResource;
    }
}
