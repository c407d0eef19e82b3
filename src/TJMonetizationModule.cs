/*
 * Keeps the game's soft currency in step with a Tapjoy balance and turns purchase, spend, award
 * and ad reward events into currency changes. A single instance survives scene loads and connects
 * in Awake. When Tapjoy is connected, spends and awards go to the server and the local amount is
 * overwritten from the server's responses, with purchased items held in productsToPurchase until
 * the spend succeeds. When it is not connected, currencyInfo is changed directly. After
 * connecting, the balance check awards any local surplus to the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using TapjoyUnity;
using LitJson;

public class TJMonetizationModule : MonoBehaviour
{

    /// <summary>
    ///  Pucrchases 
    /// </summary>
    /// 
    public static event System.Action<int> onCurrencyEarned;

    public static event System.Action<string> onCurrencyOperationError;

    /// <summary>
    /// Set by the first instance to wake; later copies destroy their own game object.
    /// </summary>
    public static TJMonetizationModule Instance;

    [SerializeField]
    PlayerResourcesInfo currencyInfo; // Game System Currency info

    /// <summary>
    /// Set only by the connect handlers and read by ShowInGamePlacement; the other methods ask
    /// Tapjoy.IsConnected directly.
    /// </summary>
    public bool IsConnected
    {
        get;
        set;
    }

    TJPlacement placementInGame;

    /// <summary>
    /// Set when the balance check awards a local surplus; RefreshPlayerMoneyLocaly then only
    /// refreshes instead of adding.
    /// </summary>
    bool syncAward;

    /// <summary>
    /// The purchase needs more than the price, not an equal amount: with 10 held and a price of 10
    /// the else branch runs. Online, the item is queued and marked purchased only when
    /// HandleSpendCurrencyResponse arrives; offline it is charged and marked at once.
    /// </summary>
    void OnIAP(float price, PurchasebleItemInfo item, PlayerResourcesInfo playerMoney)
    {
        if (currencyInfo.resourceAmount - price > 0f)
        {

            if (Tapjoy.IsConnected)
            {
                Tapjoy.SpendCurrency(Mathf.RoundToInt(price));
                productsToPurchase.Add(item);
            }

            else
            {
                currencyInfo.resourceAmount -= price;
                currencyInfo.ForceUpdate();
                item.ForceSetPurchased();
            }

        }

        else
        {

            // The shortfall request is the whole price rounded, at least 1, so a price of 0.3 asks
            // for 1.
            int neededCurrency = Mathf.RoundToInt(price);

            if (neededCurrency < 1)
            {
                neededCurrency = 1;
            }

            currencyInfo.CallCurrencyNeeded(neededCurrency);
        }

    }

    /// <summary>
    /// Items waiting for a successful spend response; the failure handler leaves them in the list.
    /// </summary>
    List<PurchasebleItemInfo> productsToPurchase = new List<PurchasebleItemInfo>();

    void OnEnable()
    {
        PurchasebleItemInfo.onIAPPurchase += OnIAP;

        Tapjoy.OnConnectSuccess += HandleConnectSuccess; // Connected

        Tapjoy.OnConnectFailure += HandleConnectFailure; // Not connected

        Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;


        Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;

        PlayerResourcesInfo.onRealCurrencyUsed += OnGameCurrencyUsed;

        PlayerResourcesInfo.onRealCurrencyAdded += OnGameCurrencyAdded;

        Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;

        Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;

        Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;


        AdManager.onRewardPlayer += OnUADSReward;

        Tapjoy.OnAwardCurrencyResponse += OnAwardedHandler;
    }

    void OnDisable()
    {
        PurchasebleItemInfo.onIAPPurchase -= OnIAP;

        Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        Tapjoy.OnConnectFailure -= HandleConnectFailure;

        Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
        Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;

        PlayerResourcesInfo.onRealCurrencyUsed -= OnGameCurrencyUsed;

        PlayerResourcesInfo.onRealCurrencyAdded -= OnGameCurrencyAdded;

        Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;

        Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;

        Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;

        AdManager.onRewardPlayer -= OnUADSReward;


        Tapjoy.OnAwardCurrencyResponse -= OnAwardedHandler;
    }


    /// <summary>
    /// Connection starts here; HandleConnectSuccess then prepares the placement and requests the
    /// balance.
    /// </summary>
    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            DestroyImmediate(gameObject);
        }
        else
        {

            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        // Connect to Tapjoy here if you've created a TapjoyConnect prefab. Otherwise, connect via code.
        if (!Tapjoy.IsConnected)
        {
            Tapjoy.Connect();
        }
    }


    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Each ad reward adds 3 units through the same online or offline path as other additions.
    /// </summary>
    void OnUADSReward()
    {
        OnGameCurrencyAdded(3);
    }

    // Ine Game Placement - Video Ad
    public void ShowInGamePlacement() // Call when player haven't enough money to pay
    {
        // Shows the in-game placement only when connected and its content has loaded; otherwise
        // the call does nothing.
        if (IsConnected)
        {
            if (placementInGame != null && placementInGame.IsContentReady())
            {
                placementInGame.ShowContent();
            }
        }
    }

    public void DisplayVideoPlacement() // Display video: TEST METHOD
    {
        if (Tapjoy.IsConnected)
        {

        }
    }

    public void PrepareIngamePlacement(string placementKey) // Prepare placement for in game mode
    {
        placementInGame = TJPlacement.CreatePlacement("InsufficientCurrency");
    }

    public void PrepareVideoPlacement() // Prepare placement for menu
    {

    }

    void HandleConnectSuccess() // Connected 
    {
        IsConnected = Tapjoy.IsConnected;

        PrepareIngamePlacement("In Game mode placement");
        Tapjoy.GetCurrencyBalance();

    }

    void HandleConnectFailure() // Not connected
    {
        IsConnected = false;

    }

    /// <summary>
    /// Compares the rounded local amount with the server: local 120 against server 100 awards 20
    /// and sets syncAward, and OnAwardedHandler later stores the new server balance. Equal values
    /// store the integer balance, so 100.4 locally becomes 100. A higher server balance changes
    /// nothing locally.
    /// </summary>
    void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
    {

        int currAmount = Mathf.RoundToInt(currencyInfo.resourceAmount);

        if (currAmount > balance)
        {
            int surplus = currAmount - balance;
            Tapjoy.AwardCurrency(surplus); // Award to tapjoy balance 
            syncAward = true;
        }
        else if (currAmount == balance)
        {
            currencyInfo.resourceAmount = balance;
        }

    }

    /// <summary>
    /// With syncAward set it only refreshes and clears the flag; otherwise amount is added before
    /// refreshing.
    /// </summary>
    void RefreshPlayerMoneyLocaly(int amount)
    {

        if (syncAward)
        {
            currencyInfo.ForceUpdate();
            syncAward = false;
        }
        else
        {
            currencyInfo.resourceAmount += amount;
            currencyInfo.ForceUpdate();
        }

    }

    void HandleGetCurrencyBalanceResponseFailure(string errorMessage)
    {
        if (onCurrencyOperationError != null)
        {
            onCurrencyOperationError(errorMessage);
        }
    }


    /// <summary>
    /// Online the spend goes to Tapjoy and the local amount changes only when the response sets it
    /// to the returned balance; offline it is subtracted at once.
    /// </summary>
    void OnGameCurrencyUsed(int obj)
    {
        if (Tapjoy.IsConnected)
        {
            Tapjoy.SpendCurrency(obj);
        }
        else
        {
            currencyInfo.resourceAmount -= obj;
            currencyInfo.ForceUpdate();
        }
    }

    void OnGameCurrencyAdded(int obj)
    {

        if (Tapjoy.IsConnected)
        {
            Tapjoy.AwardCurrency(obj);
        }
        else
        {
            currencyInfo.resourceAmount += obj;
            currencyInfo.ForceUpdate();
        }
    }

    /// <summary>
    /// Earned currency is added locally, reported through onCurrencyEarned and then announced with
    /// Tapjoy's default alert.
    /// </summary>
    public void HandleEarnedCurrency(string currencyName, int amount)
    {
        currencyInfo.resourceAmount += amount;
        currencyInfo.ForceUpdate();

        if (onCurrencyEarned != null)
        {
            onCurrencyEarned(amount);
        }
        Tapjoy.ShowDefaultEarnedCurrencyAlert();
    }


    /// <summary>
    /// The server balance replaces the local amount, then every queued purchase is marked bought
    /// and the queue is emptied.
    /// </summary>
    public void HandleSpendCurrencyResponse(string currencyName, int balance)
    {
        currencyInfo.resourceAmount = balance; // balance
        currencyInfo.ForceUpdate();

        foreach (PurchasebleItemInfo p in productsToPurchase)
        {
            p.ForceSetPurchased();
        }

        productsToPurchase.Clear();
    }

    public void HandleSpendCurrencyResponseFailure(string error)
    {
        if (onCurrencyOperationError != null)
            onCurrencyOperationError(error);
    }

    void OnAwardedHandler(string currencyName, int balance)
    {
        currencyInfo.resourceAmount = balance;
        currencyInfo.ForceUpdate();
    }


}
