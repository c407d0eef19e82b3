// Stand-in for the Tapjoy SDK (TapjoyUnity.Tapjoy): a local currency ledger whose answers come on a later frame.
using System;
using UnityEngine;

namespace TapjoyUnity
{
    /// <summary>
    /// Connect and the currency calls answer on a later Engine frame, and they succeed only while
    /// Online and connected. An AwardCurrency sent otherwise is dropped with no response event.
    /// Earn adds to Balance at once, even offline, but OnEarnedCurrency fires only when the service
    /// is reachable. ShowDefaultEarnedCurrencyAlert only counts its calls, where the SDK would show
    /// its own alert.
    /// </summary>
    public static class Tapjoy
    {
        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;
        public static event Action<string> OnGetCurrencyBalanceResponseFailure;
        public static event Action<string, int> OnSpendCurrencyResponse;
        public static event Action<string> OnSpendCurrencyResponseFailure;
        public static event Action<string, int> OnAwardCurrencyResponse;
        public static event Action<string, int> OnEarnedCurrency;

        static bool online = true;

        // Host/test API: the service's state; taking it offline also drops the connection.
        public static bool Online
        {
            get { return online; }
            set
            {
                online = value;
                IsConnected = IsConnected && value;
            }
        }

        public static int Balance;
        public static string CurrencyName = "Currency";
        public static int EarnedAlertsShown;

        public static bool IsConnected { get; private set; }

        public static void Connect()
        {
            Engine.Later(() =>
            {
                IsConnected = Online;
                if (Online)
                {
                    OnConnectSuccess?.Invoke();
                }
                else
                {
                    OnConnectFailure?.Invoke();
                }
            });
        }

        public static void GetCurrencyBalance()
        {
            Engine.Later(() =>
            {
                if (Reachable())
                {
                    OnGetCurrencyBalanceResponse?.Invoke(CurrencyName, Balance);
                }
                else
                {
                    OnGetCurrencyBalanceResponseFailure?.Invoke("Not connected");
                }
            });
        }

        public static void SpendCurrency(int amount)
        {
            Engine.Later(() =>
            {
                if (!Reachable())
                {
                    OnSpendCurrencyResponseFailure?.Invoke("Not connected");
                }
                else if (Balance < amount)
                {
                    OnSpendCurrencyResponseFailure?.Invoke("Balance too low");
                }
                else
                {
                    Balance -= amount;
                    OnSpendCurrencyResponse?.Invoke(CurrencyName, Balance);
                }
            });
        }

        public static void AwardCurrency(int amount)
        {
            Engine.Later(() =>
            {
                if (Reachable())
                {
                    Balance += amount;
                    OnAwardCurrencyResponse?.Invoke(CurrencyName, Balance);
                }
            });
        }

        public static void ShowDefaultEarnedCurrencyAlert()
        {
            EarnedAlertsShown++;
        }

        // Host/test API: the player earned currency outside the game (an offer, a video); told on the next frame.
        public static void Earn(int amount)
        {
            Balance += amount;
            Engine.Later(() =>
            {
                if (Reachable())
                {
                    OnEarnedCurrency?.Invoke(CurrencyName, amount);
                }
            });
        }

        static bool Reachable()
        {
            return Online && IsConnected;
        }

        internal static void ResetStandIn()
        {
            OnConnectSuccess = null;
            OnConnectFailure = null;
            OnGetCurrencyBalanceResponse = null;
            OnGetCurrencyBalanceResponseFailure = null;
            OnSpendCurrencyResponse = null;
            OnSpendCurrencyResponseFailure = null;
            OnAwardCurrencyResponse = null;
            OnEarnedCurrency = null;
            online = true;
            Balance = 0;
            CurrencyName = "Currency";
            EarnedAlertsShown = 0;
            IsConnected = false;
        }
    }
}
