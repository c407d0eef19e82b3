/*
 * Checks menus, level packs, fuel and money, profile saving and the settings screen by driving the
 * game as a player would. A test may first add DB items, then starts the game, sends NGUI button
 * messages through Click or a direct SendMessage, runs frames, and asserts on the frame shown,
 * label texts, Content items and the PlayerData that Saved reads back. AddItem appends to
 * Content.Db.items, so an added item comes after every registered one in DB order. Restart reuses
 * the test's own PlayerPrefs file, which is how Job14 checks what the profile kept.
 */
using System;
using System.Linq;
using GameAnalyticsSDK;
using TapjoyUnity;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuAndProfileTests : GameTest
{
    // Adds an item to the DB after Content.Register, before the game starts.
    internal static T AddItem<T>(string name) where T : DBItem
    {
        var item = ScriptableObject.CreateInstance<T>();
        item.name = name;
        Content.Db.items = Content.Db.items.Append(item).ToArray();
        return item;
    }

    internal static PlayerData Saved()
    {
        // Reads the PlayerData that UserProfile.GetFromString gives for this key; tests call it
        // after frames have run and compare it with the live Content values.
        return UserProfile.GetFromString("PlayerDataProfile@5");
    }

    static DBItem Shown()
    {
        // The DB item behind the current frame, used to tell which screen a button opened when
        // several frames share a type.
        return Frame.GetComponent<GameItemResource>().GetItem();
    }

    static StoryLineLevelInfo LockedLevel()
    {
        // Adds a second level to Pack1 whose lockItems hold one new ILockable; tests expect it to
        // show lockRoot and to refuse to load when selected.
        return AddItem<StoryLineLevelInfo>("Pack1@Level2").Set("lockItems", new[] { ScriptableObject.CreateInstance<ILockable>() });
    }

    [Fact]
    public void Job01_Start_BuildsModulesWritesDefaultProfileAndShowsMainMenu()
    {
        // This module has no prefab, so expected leaves it out: AppModules must build a child for
        // every other AppModuleInfo, in DB order, and none for this one.
        var missing = AddItem<AppModuleInfo>("NoPrefabModule");
        StartGame();
        var modules = AppModules.instance;
        var expected = DB.GetDBItems<AppModuleInfo>().Where(i => i != missing).Select(i => i.name).ToArray();
        Assert.Equal(expected, modules.transform.Cast<Transform>().Select(t => t.name));
        var saved = Saved();
        Assert.Equal("Player", saved.PlayerName);
        Assert.Equal(new[] { "J1", "Adam" }, new[] { saved.jetData, saved.riderData });
        // The constructor deleted the PlayerPrefs file, so this is the default profile: 100 money,
        // 100 fuel and rating 0, each stored as name#amount.
        Assert.Equal(new[] { "Money#100", "Fuel#100", "Rating#0" }, saved.playerResourcesAmount);
        Assert.IsType<GUIMainMenuFrame>(Frame);
        // Opening the main menu must leave exactly one NGUIFrame under the GUI root.
        Assert.Single(GUIHelperBasic.Instance.GetComponentsInChildren<NGUIFrame>());
        Assert.Equal("Player", Text(Frame.GetComponentInChildren<GUITopPanelContext>(), "playerName"));

        var profile = UserProfile.instance;
        // Loading level 0 a second time must keep the same AppModules and UserProfile objects,
        // with no duplicate and no rebuilt module children.
        Application.LoadLevel(0);
        Engine.Run(3);
        Assert.Same(modules, Object.FindObjectsOfType<AppModules>().Single());
        Assert.Equal(expected, modules.transform.Cast<Transform>().Select(t => t.name));
        Assert.Same(profile, Object.FindObjectOfType<UserProfile>());
        Assert.IsType<GUIMainMenuFrame>(Frame);
    }

    [Fact]
    public void Job02_Menus_ButtonsOpenFrames_InstantBackReturnsToFrameBeforeOrStart()
    {
        StartGame();
        var buttons = new[] { "G_Play", "G_RiderCustomization", "G_JetCustomization", "G_DisplayOptions", "G_ShareScreenView" };
        var frames = new[] { Content.LevelSelection, Content.RiderCustomization, Content.JetCustomization, Content.Settings, Content.Social };
        // For each button: it opens the matching DB frame, logs a GameAnalytics event named after
        // the button, and InstantBack returns to the main menu.
        for (int i = 0; i < buttons.Length; i++)
        {
            Click<GUIMainMenuFrame>(buttons[i]);
            Assert.Same(frames[i], Shown());
            Assert.Contains(GameAnalytics.Events, e => e.name == buttons[i]);
            Click<GUIFrameBackButton>("G_InstantBack");
            Assert.IsType<GUIMainMenuFrame>(Frame);
        }
        // Back follows the history: Social returns to the profile frame, and the profile frame
        // returns to the main menu.
        Click<GUITopPanelContext>("G_DisplayProfile");
        Click<GUIUserProfileFrame>("G_GoSocial");
        Assert.IsType<GUISocialFrame>(Frame);
        Click<GUIFrameBackButton>("G_InstantBack");
        Assert.IsType<GUIUserProfileFrame>(Frame);
        Click<GUIFrameBackButton>("G_InstantBack");
        var menu = Frame;
        Assert.IsType<GUIMainMenuFrame>(menu);
        // The main menu has no frame before it, so InstantBack opens a new GUIMainMenuFrame
        // object; the old one is gone, as the single-frame check shows.
        Click<GUIFrameBackButton>("G_InstantBack");
        Assert.IsType<GUIMainMenuFrame>(Frame);
        Assert.NotSame(menu, Frame);
        Assert.Single(GUIHelperBasic.Instance.GetComponentsInChildren<NGUIFrame>());
    }

    [Fact]
    public void Job03_LevelPacks_ListMarks_LockedPackBuyButton_PurchaseRefreshes_OpenPackLevels()
    {
        var level2 = LockedLevel();
        StartGame();
        Click<GUIMainMenuFrame>("G_Play");
        var packs = Frame.GetComponentsInChildren<GUILevelPackListItem>();
        // Two packs: Pack1 free and open, Pack2 priced 20.
        Assert.Equal(2, packs.Length);
        Assert.Equal(new[] { "Pack1@Title", "Pack1@Description", "0" }, new[] { Text(packs[0], "title"), Text(packs[0], "description"), Text(packs[0], "price") });
        Assert.Equal(new[] { "Pack2@Title", "Pack2@Description", "20" }, new[] { Text(packs[1], "title"), Text(packs[1], "description"), Text(packs[1], "price") });
        // Order is lockRoot then fullVersionOnly for Pack1, then for Pack2; only the locked Pack2
        // shows both.
        Assert.Equal(new[] { false, false, true, true }, new[] { Child(packs[0], "lockRoot").activeSelf, Child(packs[0], "fullVersionOnly").activeSelf,
            Child(packs[1], "lockRoot").activeSelf, Child(packs[1], "fullVersionOnly").activeSelf });

        // Click would reach only the first pack, so Pack2 gets the message directly, followed by a
        // single frame.
        packs[1].SendMessage("G_Select");
        Engine.Run(1);
        var buy = Frame.GetComponentInChildren<GUIBuyButtonBasic>();
        Assert.True(Child(buy, "rootButton").activeInHierarchy);
        Assert.Equal("20", Text(Child(buy, "rootButton").transform, "price"));
        Assert.Same(Resources.Load<Texture>("Coin@Icon"), Child(buy, "priceIcon").GetComponent<UITexture>().mainTexture);
        Assert.False(Child(Frame, "Levels").activeSelf);
        // Paying 20 from 100 leaves 80 money; the Tapjoy balance must match it, the pack's
        // lockRoot is hidden, and Pack2 appears in the saved isBought list.
        Click<GUIBuyButtonBasic>("G_Purchase");
        Assert.True(Content.LockedPack.IsBought);
        Assert.Equal(80, Content.Money.resourceAmount);
        Assert.Equal(80, Tapjoy.Balance);
        Assert.False(Child(packs[1], "lockRoot").activeSelf);
        Assert.Contains("Pack2", Saved().isBought);

        // 75 seconds is shown on the level list as "1m 15s".
        Content.Level.raceTime = 75;
        Content.Level.Complete();
        // No frame runs after this message, so the level list must already be built when the
        // G_Select handler returns.
        packs[0].SendMessage("G_Select");
        var levels = Frame.GetComponentsInChildren<GUIStoryLineLevelListItem>();
        Assert.False(Child(Frame, "Packs").activeSelf);
        // Pairs of description and time per level; the uncompleted Level2 shows "0m 0s".
        Assert.Equal(new[] { "1", "1m 15s", "2", "0m 0s" }, levels.SelectMany(l => new[] { Text(l, "description"), Text(l, "timeLabel") }));
        Assert.Equal(new[] { true, false, false, true }, levels.SelectMany(l => new[] { Child(l, "completedRoot").activeSelf, Child(l, "lockRoot").activeSelf }));
        // Level items are placed 100 units apart downward: y 0, then -100.
        Assert.Equal(new[] { 0f, -100f }, levels.Select(l => l.transform.localPosition.y));
    }

    [Fact]
    public void Job04_PlayLevel_LockedStaysFuelPopUpBuysOrAsksMoney_EnoughLoadsBehindProgress()
    {
        LockedLevel();
        StartGame();
        Click<GUIMainMenuFrame>("G_Play");
        Click<GUILevelPackListItem>("G_Select");
        // Selecting the locked Level2 keeps the selection frame open and spends no fuel.
        Frame.GetComponentsInChildren<GUIStoryLineLevelListItem>()[1].SendMessage("G_Select");
        Engine.Run(2);
        Assert.IsType<GUILevelSelectionFrame>(Frame);
        Assert.Equal(100, Content.Fuel.resourceAmount);

        // lastTimeUsed set to now keeps a refill from adding fuel before the pop-up is read; 4
        // fuel is too little to start, and the pop-up's "6" is the fuel the purchase adds below (4
        // to 10) for a price of 2.
        Content.Fuel.resourceAmount = 4;
        Content.Fuel.lastTimeUsed = DateTime.Now;
        Content.Money.resourceAmount = 1;
        Click<GUIStoryLineLevelListItem>("G_Select");
        var popUp = Frame.GetComponentInChildren<GUIRiderJetHealPopUp>();
        Assert.Equal(new[] { "Encificient Fuel", "6", "2" }, new[] { Text(popUp, "headerLabel"), Text(popUp, "bodyLabel"), Text(popUp, "priceLabel") });
        // With 1 money the price of 2 can't be paid, so OK swaps the fuel pop-up for the
        // earn-money pop-up and changes neither amount.
        Click<GUIRiderJetHealPopUp>("G_Ok");
        Assert.NotNull(Frame.GetComponentInChildren<GUIEarnMoneyPopUp>());
        Assert.Null(Frame.GetComponentInChildren<GUIRiderJetHealPopUp>());
        Assert.Equal(new[] { 4f, 1f }, new[] { Content.Fuel.resourceAmount, Content.Money.resourceAmount });
        Click<GUIEarnMoneyPopUp>("G_Cancel");

        Content.Money.resourceAmount = 100;
        Click<GUIStoryLineLevelListItem>("G_Select");
        Click<GUIRiderJetHealPopUp>("G_Ok");
        Assert.Equal(new[] { 10f, 98f }, new[] { Content.Fuel.resourceAmount, Content.Money.resourceAmount });
        Assert.IsType<GUILevelSelectionFrame>(Frame);

        // With 10 fuel the level starts: all 10 is spent, leaving 0, and the loader frame opens.
        Click<GUIStoryLineLevelListItem>("G_Select");
        Assert.Equal(0, Content.Fuel.resourceAmount);
        Assert.IsType<GUILevelLoaderFrame>(Frame);
        var bar = Frame.GetComponentInChildren<UISlider>();
        // While the main scene is loaded the bar sits between 0.1 and 0.9; one frame later it must
        // equal Progress minus 0.3, to 3 decimals.
        Assert.InRange(bar.sliderValue, 0.1f, 0.9f);
        Assert.Equal(Content.MainScene, Application.loadedLevelName);
        Engine.Run(1);
        Assert.Equal(LevelLoaderModule.Instance.Progress - 0.3f, bar.sliderValue, 3);
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == Content.Level.name, 10));
    }

    [Fact]
    public void Job13_Resources_RefillToMax_ViewsShowAmountBarPercent_UseWrittenToProfile()
    {
        StartGame();
        var view = Frame.GetComponentsInChildren<GUIPlayerResourceView>().Single(v => v.name == "FuelView");
        var fuel = Content.Fuel;
        // 50 fuel last used 10 minutes ago must read about 60 after two frames, a refill of 1 per
        // minute; the 0.1 margin covers time passing while frames run.
        fuel.resourceAmount = 50;
        fuel.lastTimeUsed = DateTime.Now.AddMinutes(-10);
        Engine.Run(2);
        Assert.InRange(fuel.resourceAmount, 60f, 60.1f);
        // The timer label shows fuel as a percentage of the 100 maximum, and the slider shows the
        // same as a fraction (0.6).
        Assert.Equal(new[] { "60", "60%" }, new[] { Text(view, "amountLabel"), Text(view, "timerLabel") });
        Assert.Equal(0.6f, view.GetComponentInChildren<UISlider>().sliderValue, 2);
        Assert.StartsWith("Fuel#60", Saved().playerResourcesAmount[1]);

        // 500 minutes would add 500, but fuel stops at the maximum of 100.
        fuel.lastTimeUsed = DateTime.Now.AddMinutes(-500);
        Engine.Run(3);
        Assert.Equal(100, fuel.resourceAmount);
        Assert.Equal(new[] { "100", "100%" }, new[] { Text(view, "amountLabel"), Text(view, "timerLabel") });
        Assert.Equal("Fuel#100", Saved().playerResourcesAmount[1]);

        // UseResource sets lastTimeUsed, which the profile saves next to the amount.
        fuel.UseResource(25);
        Engine.Run(1);
        Assert.Equal(new[] { "75", "75%" }, new[] { Text(view, "amountLabel"), Text(view, "timerLabel") });
        var saved = Saved();
        Assert.Equal("Fuel#75", saved.playerResourcesAmount[1]);
        // The saved entry is Fuel# plus lastTimeUsed's default ToString text, so it follows the
        // current culture's date format.
        Assert.Equal("Fuel#" + fuel.lastTimeUsed, saved.playerResourcesUsed[1]);
    }

    [Fact]
    public void Job14_Profile_PurchasesLevelsResourcesChoicesAndWinsSurviveRestart()
    {
        StartGame();
        var profile = UserProfile.instance;
        // ForceSetPurchased marks the items as bought, so they can be chosen as the profile's jet
        // and rider.
        Content.Jet2.ForceSetPurchased();
        Content.Rider2.ForceSetPurchased();
        profile.JetData = Content.Jet2;
        profile.RiderData = Content.Rider2;
        Content.Level.raceTime = 75;
        Content.Level.Complete();
        // 100 fuel less 35 must come back as 65 after Restart.
        Content.Fuel.UseResource(35);
        // Two wins and one loss, expected after Restart as racesWin 2 and racesLost 1.
        profile.WriteWinOrLostStatistics(true);
        profile.WriteWinOrLostStatistics(true);
        profile.WriteWinOrLostStatistics(false);

        // Restart keeps this test's PlayerPrefs file, so every value asserted below must come from
        // what the profile saved.
        Restart();
        profile = UserProfile.instance;
        Assert.True(Content.Jet2.IsBought && Content.Rider2.IsBought);
        // LockedPack was never bought, so it must still read as not bought: only the purchased
        // items are restored.
        Assert.False(Content.LockedPack.IsBought);
        Assert.Same(Content.Jet2, profile.JetData);
        Assert.Same(Content.Rider2, profile.RiderData);
        Assert.True(Content.Level.IsCompleted());
        Assert.Equal(75, Content.Level.raceTime);
        Assert.Equal(65, Content.Fuel.resourceAmount);
        Assert.Equal(new[] { 2, 1 }, new[] { profile.GetPlayerData().racesWin, profile.GetPlayerData().racesLost });
    }

    [Fact]
    public void Job18_RateUsOpensWhenLockItemDoneOrNone_RateOpensStore_ShowOpensCredits()
    {
        StartGame();
        // With no level completed, the options button opens Settings, whose credits button opens
        // Credits; two backs then return to the main menu.
        Click<GUIMainMenuFrame>("G_DisplayOptions");
        Assert.Same(Content.Settings, Shown());
        Click<GUICreditsButton>("G_Show");
        Assert.Same(Content.Credits, Shown());
        Click<GUIFrameBackButton>("G_InstantBack");
        Click<GUIFrameBackButton>("G_InstantBack");

        // Once the level is completed, the same button opens RateUs instead of Settings.
        Content.Level.Complete();
        Click<GUIMainMenuFrame>("G_DisplayOptions");
        Assert.Same(Content.RateUs, Shown());
        Click<GUIRateUsFrame>("G_Rate");
        // G_Rate must open exactly one URL, the store page for the app package.
        Assert.Equal("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID", Engine.OpenedUrls.Single());

        Content.Level.ResetCopmletionState();
        // The level is uncompleted again, but the RateUs button on the Settings prefab gets an
        // empty lockItems list, and with no lock item RateUs must open too.
        Resources.Load<GameObject>("Settings@Prefab").GetComponentInChildren<GUIRateUsButtonContext>().lockItems = new ILockable[0];
        GUIHelperBasic.Instance.ClearGUI();
        Click<GUIMainMenuFrame>("G_DisplayOptions");
        Assert.Same(Content.RateUs, Shown());
    }
}
