/*
 * These xUnit tests drive the game's scenes frame by frame through the GameTest base and check the
 * rider and jet customization screens, the shop and its free cart, currency sync with Tapjoy, ads,
 * the profile and social screens, finish-screen sharing and the debug menu. Each test calls
 * StartGame or loads the scene, then presses UI handlers by message name and advances Engine
 * frames so the handlers' effects land before the asserts. Game state is read through Content, the
 * current Frame and the stored profile. SDK behaviour is steered and recorded through static
 * members such as Tapjoy.Balance, Advertisement.Ready and FB.Shares, which tests set before the
 * step they affect.
 */
using System;
using System.Linq;
using Facebook.Unity;
using GameAnalyticsSDK;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

public class ShopAndSocialTests : GameTest
{
    /// <summary>
    /// Collects every component of type T under the current frame, in hierarchy order, so row
    /// indices match the on-screen list.
    /// </summary>
    static T[] Rows<T>() where T : Component
    {
        return Frame.GetComponentsInChildren<T>();
    }

    /// <summary>
    /// Sends the UI message and then runs two frames, so the handler and any frame change it starts
    /// have finished before the caller asserts.
    /// </summary>
    static void Send(Component c, string message, object arg = null)
    {
        c.SendMessage(message, arg);
        Engine.Run(2);
    }

    /// <summary>
    /// Reads the item of the model placed under a preview point, so a test can check which rider or
    /// jet is shown rather than which is selected.
    /// </summary>
    static DBItem Preview<T>(Transform point) where T : Component
    {
        return point.GetComponentInChildren<T>().GetComponent<GameItemResource>().GetItem();
    }

    /// <summary>
    /// Reads the player data back from the stored profile string, so asserts check what was
    /// persisted and not only the live object.
    /// </summary>
    static PlayerData Saved()
    {
        return UserProfile.GetFromString("PlayerDataProfile@5");
    }

    [Fact]
    public void RiderCustomization_PreviewBuyAndKeep()
    {
        StartGame();
        var custom = Object.FindObjectOfType<PlayerCustomisation>();
        Click<GUIMainMenuFrame>("G_RiderCustomization");
        var rows = Rows<GUIRiderCustomizationListItem>();
        Assert.Equal(new[] { "Adam@Title", "Eve@Title" }, rows.Select(r => Text(r, "title")));
        Assert.Equal(new[] { "", "30" }, rows.Select(r => Text(r, "price")));
        Assert.Equal(new[] { false, true }, rows.Select(r => Child(r, "isLocked").activeSelf));

        // Selecting the locked second rider only previews it; the buy button shows its price of 30
        // and nothing is bought yet.
        Send(rows[1], "G_Select");
        Assert.Same(Content.Rider2, Preview<RiderCustomization>(custom.riderCustomizationPoint));
        var buy = Frame.GetComponentInChildren<GUIBuyButtonBasic>();
        Assert.True(Child(buy, "rootButton").activeSelf);
        Assert.Equal("30", Text(Child(buy, "rootButton").transform, "price"));

        // Leaving without buying reverts the preview and the current rider to the owned Adam, and
        // Adam stays the saved choice.
        Click<GUIFrameBackButton>("G_InstantBack");
        Assert.IsType<GUIMainMenuFrame>(Frame);
        Assert.Same(Content.Rider, custom.currentRiderInfo);
        Assert.Same(Content.Rider, Preview<RiderCustomization>(custom.riderCustomizationPoint));
        Assert.Equal("Adam", Saved().riderData);

        Click<GUIMainMenuFrame>("G_RiderCustomization");
        Send(Rows<GUIRiderCustomizationListItem>()[1], "G_Select");
        // Buying Eve costs 30, so money drops from 100 to 70 and her row loses its lock; leaving
        // then saves Eve as rider and as bought.
        Click<GUIBuyButtonBasic>("G_Purchase");
        Assert.True(Content.Rider2.IsBought);
        Assert.Equal(70, Content.Money.resourceAmount);
        Assert.False(Child(Rows<GUIRiderCustomizationListItem>()[1], "isLocked").activeSelf);
        Click<GUIFrameBackButton>("G_InstantBack");
        Assert.Equal("Eve", Saved().riderData);
        Assert.Contains("Eve", Saved().isBought);

        // With the profile object destroyed, opening and leaving the screen must still reach the
        // main menu.
        Object.DestroyImmediate(UserProfile.instance.gameObject);
        Click<GUIMainMenuFrame>("G_RiderCustomization");
        Click<GUIFrameBackButton>("G_InstantBack");
        Assert.IsType<GUIMainMenuFrame>(Frame);
    }

    [Fact]
    public void JetCustomization_StatsBuyAndKeep()
    {
        StartGame();
        var custom = Object.FindObjectOfType<PlayerCustomisation>();
        Click<GUIMainMenuFrame>("G_JetCustomization");
        // Each slider shows a stat over its maximum, e.g. maxSpeed 20 of 30; after buying J2 it
        // reads 26 of 30.
        Assert.Equal(new[] { 20f / 30, 75f / 100, 1f / 2 }, new[] { "maxSpeed", "jumpForce", "speedUp" }.Select(s => Child(Frame, s).GetComponent<UISlider>().sliderValue));
        var rows = Rows<GUIJetSkiCustomizationListItem>();
        Assert.Equal(new[] { "J1@Title", "J2@Title" }, rows.Select(r => Text(r, "title")));
        Assert.Equal(new[] { "", "50" }, rows.Select(r => Text(r, "price")));
        Assert.Equal(new[] { false, true }, rows.Select(r => Child(r, "isLocked").activeSelf));

        Send(rows[1], "G_Select");
        Assert.Same(Content.Jet2, Preview<JetSkiCustomization>(custom.jetCustomisationPoint));
        Assert.Equal("50", Text(Child(Frame, "rootButton").transform, "price"));
        // J2 costs 50, so money goes from 100 to 50 and the buy button hides once the jet is
        // owned.
        Click<GUIBuyButtonBasic>("G_Purchase");
        Assert.True(Content.Jet2.IsBought);
        Assert.Equal(50, Content.Money.resourceAmount);
        Assert.False(Child(Frame, "rootButton").activeSelf);
        Assert.Equal(26f / 30, Child(Frame, "maxSpeed").GetComponent<UISlider>().sliderValue);

        Click<GUIFrameBackButton>("G_InstantBack");
        Assert.Same(Content.Jet2, custom.currentJetInfo);
        Assert.Equal("J2", Saved().jetData);
    }

    [Fact]
    public void Shop_TabsBuyBuffsAndFreeCart()
    {
        StartGame();
        // Fuel and its last-use time are fixed before the shop opens, so the fuel asserts start
        // from a known level of 50.
        Content.Fuel.resourceAmount = 50;
        Content.Fuel.lastTimeUsed = DateTime.Now;
        Click<GUITopPanelContext>("G_DisplayShop");
        Assert.IsType<GUIShopFrame>(Frame);
        Click<JetItemsTab>("OnActivate", true);
        var rows = Rows<GUIShopListItem>();
        Assert.Equal(new[] { "Repair5@Title", "Repair15@Title", "Repair50@Title", "Repair100@Title" }, rows.Select(r => Text(r, "title")));
        Assert.Equal(new[] { "1", "3", "10", "20" }, rows.Select(r => Text(r, "price")));
        // Buying Repair15 for 3 adds 15 fuel and takes 3 money: fuel 50 to 65, money 100 to 97.
        Send(rows[1], "G_Byu");
        Assert.True(Content.Repairs[1].IsActive);
        Assert.Equal(65, Content.Fuel.resourceAmount);
        Assert.Equal(97, Content.Money.resourceAmount);
        // Deactivating a tab removes its rows, so the next tab's Single() sees only its own item.
        Click<JetItemsTab>("OnActivate", false);
        Assert.Empty(Rows<GUIShopListItem>());

        Click<RiderItemsTab>("OnActivate", true);
        Assert.Equal("Helmet@Title", Text(Rows<GUIShopListItem>().Single(), "title"));
        Click<RiderItemsTab>("OnActivate", false);
        Click<MoneyItemsTab>("OnActivate", true);
        // The money tab's single item raises money from 97 to 196, an increase of 99.
        Send(Rows<GUIShopListItem>().Single(), "G_Byu");
        Assert.Equal(196, Content.Money.resourceAmount);

        // The free cart's G_Shop5 adds 5 fuel for 1 money (fuel 65 to 70, money 196 to 195) and
        // logs an analytics event with value 1.
        Click<FreeVersionShoppingCart>("G_Shop5");
        Assert.Equal(70, Content.Fuel.resourceAmount);
        Assert.Equal(195, Content.Money.resourceAmount);
        Assert.Contains(("G_Shop5", (float?)1f), GameAnalytics.Events);
        // Earning plays a rewarded video and adds 3, so money goes from 195 to 198.
        Click<FreeVersionShoppingCart>("G_StartEarn");
        Assert.Equal("rewardedVideo", Advertisement.Shown.Last());
        Assert.Equal(198, Content.Money.resourceAmount);
    }

    /// <summary>
    /// Empties fuel at the current time and opens the shop, returning its free cart so the fuel a
    /// purchase adds is counted from 0.
    /// </summary>
    static FreeVersionShoppingCart OpenCart()
    {
        Content.Fuel.resourceAmount = 0;
        Content.Fuel.lastTimeUsed = DateTime.Now;
        Click<GUITopPanelContext>("G_DisplayShop");
        return Frame.GetComponentInChildren<FreeVersionShoppingCart>();
    }

    [Fact]
    public void CurrencyService_SyncBuyEarnAndNoMoney()
    {
        // Set before StartGame, the server balance of 40 is replaced by the local 100 once the
        // game connects.
        Tapjoy.Balance = 40;
        StartGame();
        Assert.True(TJMonetizationModule.Instance.IsConnected);
        Assert.Equal(100, Tapjoy.Balance);
        Assert.Equal(100, Content.Money.resourceAmount);

        var cart = OpenCart();
        // Sent without running a frame, so the repair is not yet bought until the spend answer
        // arrives one frame later.
        cart.SendMessage("G_Shop100");
        Assert.False(Content.Repairs[3].IsBought);
        Engine.Run(1);
        Assert.True(Content.Repairs[3].IsBought);
        // G_Shop100 fills fuel from 0 to 100 for 20, leaving 80 both locally and on the server.
        Assert.Equal(100, Content.Fuel.resourceAmount);
        Assert.Equal(80, Content.Money.resourceAmount);
        Assert.Equal(80, Tapjoy.Balance);

        // A server-side earn of 10 reaches local money a frame later (80 to 90) and shows one
        // earned alert.
        Tapjoy.Earn(10);
        Engine.Run(1);
        Assert.Equal(90, Content.Money.resourceAmount);
        Assert.Equal(1, Tapjoy.EarnedAlertsShown);

        // With 40 money the 50 jet cannot be bought; the earn-money popup appears and its Ok opens
        // the shop and clears its shown flag.
        Content.Money.resourceAmount = 40;
        Click<GUIFrameBackButton>("G_InstantBack");
        Click<GUIMainMenuFrame>("G_JetCustomization");
        Send(Rows<GUIJetSkiCustomizationListItem>()[1], "G_Select");
        Click<GUIBuyButtonBasic>("G_Purchase");
        Assert.False(Content.Jet2.IsBought);
        Assert.Equal(40, Content.Money.resourceAmount);
        Click<GUIEarnMoneyPopUp>("G_Ok");
        Assert.IsType<GUIShopFrame>(Frame);
        Assert.False(Content.MoneyPopUp.isShown);
    }

    [Fact]
    public void CurrencyService_OfflineIsLocal()
    {
        // Offline the connection never succeeds, so purchases and rewards change only local money
        // (100 to 80, then +3 to 83) and the server balance stays 40.
        Tapjoy.Online = false;
        Tapjoy.Balance = 40;
        StartGame();
        Assert.False(TJMonetizationModule.Instance.IsConnected);
        var cart = OpenCart();
        cart.SendMessage("G_Shop100");
        Assert.True(Content.Repairs[3].IsBought);
        Assert.Equal(80, Content.Money.resourceAmount);
        Click<FreeVersionShoppingCart>("G_StartEarn");
        Assert.Equal(83, Content.Money.resourceAmount);
        Assert.Equal(40, Tapjoy.Balance);
        // With the connection down the free-money button stays hidden.
        Assert.False(Child(Frame.GetComponentInChildren<GetFreeMoneyButton>(), "buttonRoot").activeSelf);
    }

    [Fact]
    public void CurrencySync_BalanceAnswerFailsKeepsLocal()
    {
        string error = null;
        Action<string> onError = e => error = e;
        TJMonetizationModule.onCurrencyOperationError += onError;
        // The scene is loaded directly and the connection is cut right after it connects, so the
        // balance answer fails and an error is raised.
        Application.LoadLevel(0);
        Engine.RunUntil(() => Tapjoy.IsConnected);
        Tapjoy.Online = false;
        Engine.Run(3);
        TJMonetizationModule.onCurrencyOperationError -= onError;
        Assert.NotNull(error);
        // Local money keeps its 100 and the server balance stays at 0, as nothing was pushed.
        Assert.Equal(100, Content.Money.resourceAmount);
        Assert.Equal(0, Tapjoy.Balance);
    }

    [Fact]
    public void CurrencySync_EqualBalanceSpendFailureAndAwardAnswer()
    {
        // A server balance equal to the local 100 is left as it is after connecting.
        Tapjoy.Balance = 100;
        StartGame();
        Assert.Equal(100, Tapjoy.Balance);
        string error = null;
        Action<string> onError = e => error = e;
        TJMonetizationModule.onCurrencyOperationError += onError;
        OpenCart();
        // Dropping the server balance to 10 makes the 20 spend fail: an error is raised, the
        // repair is not bought and local money stays 100.
        Tapjoy.Balance = 10;
        Click<FreeVersionShoppingCart>("G_Shop100");
        TJMonetizationModule.onCurrencyOperationError -= onError;
        Assert.NotNull(error);
        Assert.False(Content.Repairs[3].IsBought);
        Assert.Equal(100, Content.Money.resourceAmount);

        // The award answer carries the server balance, so local money becomes 500 plus the reward
        // of 3, i.e. 503.
        Tapjoy.Balance = 500;
        Click<FreeVersionShoppingCart>("G_StartEarn");
        Assert.Equal(503, Content.Money.resourceAmount);
    }

    [Fact]
    public void Ads_InterstitialRewardedVideoAndFreeMoney()
    {
        StartGame();
        // Starting the game shows the interstitial video ad.
        Assert.Contains("video", Advertisement.Shown);
        var bonus = Child(Frame, "goBonusButtonRoot");
        Assert.True(bonus.activeSelf);
        // The bonus button follows ad readiness and updates one frame after it changes.
        Advertisement.Ready = false;
        Engine.Run(1);
        Assert.False(bonus.activeSelf);
        Advertisement.Ready = true;
        Engine.Run(1);

        Click<GoToBonus>("G_GoFarming");
        var farm = Child(Frame, "buttonRoot");
        Assert.True(farm.activeSelf);
        // A skipped ad gives no crystals; only a finished one adds 3 money.
        Advertisement.Result = ShowResult.Skipped;
        Click<GUIFarmCrystalContext>("G_CollectCrystals");
        Assert.Equal(100, Content.Money.resourceAmount);
        Advertisement.Result = ShowResult.Finished;
        Click<GUIFarmCrystalContext>("G_CollectCrystals");
        Assert.Equal(103, Content.Money.resourceAmount);
        Advertisement.Ready = false;
        Engine.Run(1);
        Assert.False(farm.activeSelf);

        Click<GUIFrameBackButton>("G_InstantBack");
        Click<GUITopPanelContext>("G_DisplayShop");
        var free = Frame.GetComponentInChildren<GetFreeMoneyButton>();
        Assert.True(Child(free, "buttonRoot").activeSelf);
        // The free-money button offers 3 and, once pressed, shows the FreeMoneyVideo placement and
        // hides itself.
        Assert.Equal("3", Text(free, "resAmount"));
        Click<GetFreeMoneyButton>("G_Show");
        Assert.Equal(new[] { "FreeMoneyVideo" }, TJPlacement.Shown);
        Assert.False(Child(free, "buttonRoot").activeSelf);
    }

    [Fact]
    public void ProfileScreen_StatsAvatarAndGoSocial()
    {
        StartGame();
        FaceBookSocial.Instance.Login();
        Engine.Run(3);
        UserProfile.instance.GetPlayerData().racesWin = 3;
        UserProfile.instance.GetPlayerData().racesLost = 2;
        // A rating of 37.9 is shown as "37%", so the fraction is dropped, not rounded.
        Content.Rating.resourceAmount = 37.9f;
        Click<GUITopPanelContext>("G_DisplayProfile");
        Assert.Equal(new[] { "3", "2", "37%" }, new[] { "wins", "losts", "playerRating" }.Select(l => Text(Frame, l)));
        Assert.NotNull(FaceBookSocial.Instance.avatar);
        // The profile avatar shows the same texture object Facebook login loaded.
        Assert.Same(FaceBookSocial.Instance.avatar, Child(Frame, "profileAvatar").GetComponent<UITexture>().mainTexture);
        Click<GUIUserProfileFrame>("G_GoSocial");
        Assert.IsType<GUISocialFrame>(Frame);
    }

    [Fact]
    public void SocialScreen_LoginShareInviteAndPlatforms()
    {
        StartGame();
        Click<GUIMainMenuFrame>("G_ShareScreenView");
        string[] roots = { "facebookRoot", "facebookButtonsRoot", "activeSocialRoot", "activeSocialButtonsRoot" };
        // Root order is Facebook panel, Facebook login buttons, social panel, social login
        // buttons; logging in to each service shows its panel and hides its login buttons.
        Assert.Equal(new[] { false, true, false, true }, roots.Select(r => Child(Frame, r).activeSelf));
        Click<GUISocialFrame>("G_LoginFacebook");
        Engine.Run(2);
        Assert.Equal(new[] { true, false, false, true }, roots.Select(r => Child(Frame, r).activeSelf));
        Click<GUISocialFrame>("G_FacebookShareGameLink");
        Assert.Equal("https://play.example/app", FB.Shares.Single().link);
        Click<GUISocialFrame>("G_FacebookLike");
        Assert.Equal("https://community.example/page/", Engine.OpenedUrls.Last());
        Click<GUISocialFrame>("G_Invite");
        Assert.Equal(new[] { "https://fb.me/APP_LINK_ID" }, FB.AppInvites);

        Click<GUISocialFrame>("G_LoginGooglePlay");
        Assert.Equal(new[] { true, false, true, false }, roots.Select(r => Child(Frame, r).activeSelf));
        Click<GUISocialFrame>("G_GPGSLeaderboard");
        Click<GUISocialFrame>("G_GPGSAchievements");
        Assert.Equal(new[] { "Leaderboard", "Achievements" }, Social.Shown);
        Click<GUISocialFrame>("G_ShowEveryPlay");
        Assert.Equal(new[] { "Show" }, Everyplay.Calls);
        // Facebook login is logged to analytics with no value.
        Assert.Contains(("OnLoginFacebook", (float?)null), GameAnalytics.Events);

        Click<GUIFrameBackButton>("G_InstantBack");
        // Back on the main menu, the top panel shows the player's name and the Facebook avatar.
        Assert.Equal("Player", Text(Frame.GetComponentInChildren<GUITopPanelContext>(), "playerName"));
        var avatar = Child(Frame, "localPlayerAvatar");
        Assert.True(avatar.activeSelf);
        Assert.Same(FaceBookSocial.Instance.avatar, avatar.GetComponent<UITexture>().mainTexture);
    }

    [Fact]
    public void FinishScreen_ShareResultAndLeaderboard()
    {
        StartGame();
        OpenLevel();
        var ride = RaceToFinish();
        // With no service logged in, finishing a race posts no score and the Facebook share does
        // nothing.
        Assert.Empty(Social.Scores);
        Click<ShareFacebookButton>("G_Share");
        Assert.Empty(FB.Shares);

        Object.FindObjectOfType<GoogleSocial>().Login();
        FaceBookSocial.Instance.Login();
        Engine.Run(3);
        Click<GUIFinishFrame>("G_RestartLevel");
        // Waits for a new Ride instance, so the old ride from before the restart is not taken as
        // the new race.
        Engine.RunUntil(() => Object.FindObjectOfType<Ride>() is Ride r && !ReferenceEquals(r, ride));
        Engine.Run(1);
        Content.Rating.resourceAmount = 42;
        RaceToFinish();
        // After login, finishing posts the rating of 42 to the "rating" leaderboard.
        Assert.Equal(new[] { ("rating", 42L) }, Social.Scores);

        Click<ShareTwitterButton>("G_Share");
        // The tweet text is URL-escaped and starts with the share key, pack title and level
        // number.
        Assert.StartsWith("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL("newResultShareKey Pack1@Title : Level No." + Content.Level.ID + " - 1 - "), Engine.OpenedUrls.Last());
        Click<ShareFacebookButton>("G_Share");
        Assert.Equal("https://play.example/app", FB.Shares.Single().link);
        Assert.StartsWith("My new Score", FB.Shares.Single().title);
        Click<ShareEveryPlayButton>("G_Share");
        Assert.Equal(new[] { "ShowSharing" }, Everyplay.Calls);
    }

    [Fact]
    public void MainMenuInvite_FacebookOrSocialScreen()
    {
        StartGame();
        Click<FBInviteFriends>("G_Invite");
        Assert.Equal(new[] { "Race me on the water!" }, FB.AppRequests);
        // With the Facebook object gone, invite falls back to opening the social screen.
        Object.DestroyImmediate(FaceBookSocial.Instance.gameObject);
        Click<FBInviteFriends>("G_Invite");
        Assert.IsType<GUISocialFrame>(Frame);
    }

    // The main scene with its debug menu (one is added when the content has none).
    PlayerCustomisation DebugMenu()
    {
        StartGame();
        if (Object.FindObjectOfType<DebugCustomiationGUI>() == null)
        {
            // The added menu gets the content level under "testLevel", which Play Game later
            // loads.
            new GameObject("Debug").AddComponent<DebugCustomiationGUI>().Set("testLevel", Content.Level);
        }
        Engine.Run(1);
        return Object.FindObjectOfType<PlayerCustomisation>();
    }

    /// <summary>
    /// Clicks an immediate-mode GUI button by its label and runs two frames so the click is
    /// handled.
    /// </summary>
    static void Press(string button)
    {
        GUILayout.Click(button);
        Engine.Run(2);
    }

    [Fact]
    public void DebugMenu_ChoosesAndPlaysWithoutChecks()
    {
        var custom = DebugMenu();
        Assert.Equal(new[] { "Customize Rider", "Customize JetSki", "Play Game" }, GUILayout.Drawn);
        // Choosing Eve from the debug menu makes her current and previewed even though she was not
        // bought.
        Press("Customize Rider");
        Assert.Equal(new[] { "Adam", "Eve" }, GUILayout.Drawn);
        Press("Eve");
        Assert.Same(Content.Rider2, custom.currentRiderInfo);
        Assert.Same(Content.Rider2, Preview<RiderCustomization>(custom.riderCustomizationPoint));

        custom = DebugMenu();
        Press("Customize JetSki");
        Assert.Equal(new[] { "J1", "J2" }, GUILayout.Drawn);
        Press("J2");
        Assert.Same(Content.Jet2, custom.currentJetInfo);

        DebugMenu();
        // With fuel drained, Play Game still loads the level and fuel stays at 0.
        Content.Fuel.ForceUse(100);
        Press("Play Game");
        Engine.Run(2);
        Assert.Equal(Content.Level.name, Application.loadedLevelName);
        Assert.Equal(0, Content.Fuel.resourceAmount);
    }
}
