/*
 * Checks the economy and profile rules: buying with the right or wrong resource, Money mirrored
 * through the Tapjoy balance, limits on using, adding and force-using resources, lock rules for
 * items and packs, and reading a saved profile back. Each test runs through the GameTest harness,
 * and MenuAndProfileTests.Saved reads the profile as last written, so the save format is checked
 * string by string.
 */
using System;
using System.Globalization;
using System.Linq;
using LitJson;
using TapjoyUnity;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
    [Fact]
    public void Buying_WrongResourceNothing_RealCurrencyOnlyOnServiceAnswer_TooLittleFails_LocalResourcePays()
    {
        StartGame();
        // LockedPack must ignore Fuel and Rating offers, leaving Fuel, Rating and Money at 100, 0
        // and 100.
        var pack = Content.LockedPack;
        pack.Buy(Content.Fuel);
        pack.Buy(Content.Rating);
        Engine.Run(1);
        Assert.False(pack.IsBought);
        Assert.Equal(new[] { 100f, 0f, 100f }, new[] { Content.Fuel.resourceAmount, Content.Rating.resourceAmount, Content.Money.resourceAmount });

        // With the Tapjoy balance at 10 the Money purchase must fail after a frame, and Money
        // keeps its local 100 rather than taking the balance.
        Tapjoy.Balance = 10;
        pack.Buy(Content.Money);
        Engine.Run(1);
        Assert.False(pack.IsBought);
        Assert.Equal(new[] { 100f, 10f }, new[] { Content.Money.resourceAmount, (float)Tapjoy.Balance });

        // Local Money of 15 fails even with a balance of 100: the balance stays and
        // GUIEarnMoneyPopUp opens.
        Tapjoy.Balance = 100;
        Content.Money.resourceAmount = 15;
        pack.Buy(Content.Money);
        Engine.Run(1);
        Assert.False(pack.IsBought);
        Assert.Equal(100, Tapjoy.Balance);
        Assert.NotNull(Frame.GetComponentInChildren<GUIEarnMoneyPopUp>());

        // Rider2, priced in Fuel, pays locally and at once: 100 fuel becomes 70 and the saved
        // bought list is just Eve.
        var rider = Content.Rider2.Set("priceResource", Content.Fuel.resourceInfo);
        rider.Buy(Content.Fuel);
        Assert.True(rider.IsBought);
        Assert.Equal(70, Content.Fuel.resourceAmount);
        Assert.Equal(new[] { "Eve" }, MenuAndProfileTests.Saved().isBought);
    }

    [Fact]
    public void Resources_UseFailsBelowZero_AddCapsAtMax_RealCurrencyGoesToCurrencyModule_ForceUseClamps()
    {
        StartGame();
        var fuel = Content.Fuel;
        var money = Content.Money;
        string result = "";
        // A successful use calls the first callback, stamps lastTimeUsed with the current time and
        // saves Fuel#70 as the second resource entry.
        fuel.UseResource(30, () => result += "ok", () => result += "fail");
        Assert.Equal(70, fuel.resourceAmount);
        Assert.InRange((DateTime.Now - fuel.lastTimeUsed).TotalSeconds, 0, 5);
        Assert.Equal("Fuel#70", MenuAndProfileTests.Saved().playerResourcesAmount[1]);

        // Using more than is held fails for both kinds, calling the second callback and leaving
        // amounts unchanged; for Money it also opens GUIEarnMoneyPopUp.
        money.UseResource(500, () => result += "ok", () => result += "fail");
        fuel.UseResource(500, () => result += "ok", () => result += "fail");
        Assert.Equal("okfailfail", result);
        Assert.Equal(100, money.resourceAmount);
        Assert.NotNull(Frame.GetComponentInChildren<GUIEarnMoneyPopUp>());

        fuel.AddResource(50);
        Assert.Equal(100, fuel.resourceAmount);
        Assert.Equal("Fuel#100", MenuAndProfileTests.Saved().playerResourcesAmount[1]);

        // Money changes show only after a frame and land on whole numbers: 100 plus 2.6 reads 103,
        // then 103 minus 7.4 reads 96, with Tapjoy.Balance matching.
        money.AddResource(2.6f);
        Assert.Equal(100, money.resourceAmount);
        Engine.Run(1);
        Assert.Equal(new[] { 103f, 103f }, new[] { money.resourceAmount, Tapjoy.Balance });
        money.ForceUse(7.4f);
        Engine.Run(1);
        Assert.Equal(new[] { 96f, 96f }, new[] { money.resourceAmount, Tapjoy.Balance });

        // ForceUse on Fuel clamps at 0 instead of failing, and the zero is saved.
        fuel.ForceUse(500);
        Assert.Equal(0, fuel.resourceAmount);
        Assert.Equal("Fuel#0", MenuAndProfileTests.Saved().playerResourcesAmount[1]);
    }

    [Fact]
    public void LockRules_NoneAllAny_PackUnlocksWhenFreeBoughtOrLockPacksCompleted()
    {
        // A second level is added, so completing Content.Level alone leaves the pack incomplete.
        MenuAndProfileTests.AddItem<StoryLineLevelInfo>("Pack1@Level2");
        var a = ScriptableObject.CreateInstance<ILockable>();
        var b = ScriptableObject.CreateInstance<ILockable>();
        var item = ScriptableObject.CreateInstance<ILockable>();
        Assert.True(item.isUnlocked);
        // With lock items every one must be completed by default; setting Any makes a single
        // completed item enough.
        item.Set("lockItems", new[] { a, b });
        Assert.True(item.isLocked);
        a.Complete();
        Assert.True(item.isLocked);
        b.Complete();
        Assert.True(item.isUnlocked);
        a.ResetCopmletionState();
        item.Set("Any", true);
        Assert.True(item.isUnlocked);
        b.ResetCopmletionState();
        Assert.True(item.isLocked);

        // The free Content.Pack is open from the start; LockedPack opens once every level of
        // Content.Pack is completed, or when it is bought.
        var pack = Content.LockedPack;
        Assert.True(Content.Pack.IsUnlocked());
        Assert.False(pack.IsUnlocked());
        Content.Level.Complete();
        Assert.False(pack.IsUnlocked());
        Array.ForEach(Content.Pack.levels, l => l.Complete());
        Assert.True(pack.IsUnlocked());
        Array.ForEach(Content.Pack.levels, l => l.ResetCopmletionState());
        pack.IsBought = true;
        Assert.True(pack.IsUnlocked());
    }

    [Fact]
    public void Profile_SavedStringsReadBack_ItemsMissingFromProfileReset_AnyLocale()
    {
        // A comma-decimal culture checks that the saved strings 75.5 and 42.5 and the invariant
        // date are read independently of the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var used = DateTime.Now.AddSeconds(-5).ToString(CultureInfo.InvariantCulture);
        var data = new PlayerData { PlayerName = "Zed", jetData = "J2", riderData = "Eve", racesWin = 3, racesLost = 4 };
        data.isBought.AddRange(new[] { "J2", "Eve" });
        data.isCompleted.Add("Pack1@Level1#75.5");
        data.playerResourcesAmount.Add("Fuel#42.5");
        data.playerResourcesUsed.Add("Fuel#" + used);
        PlayerPrefs.SetString("PlayerDataProfile@5", JsonMapper.ToJson(data));
        // Values set before StartGame that the saved profile lacks, the LockedPack purchase and
        // Rating of 50, must be reset when the profile loads.
        Content.LockedPack.IsBought = true;
        Content.Rating.resourceAmount = 50;
        StartGame();

        var profile = UserProfile.instance;
        Assert.Equal("Zed", Text(Frame.GetComponentInChildren<GUITopPanelContext>(), "playerName"));
        Assert.Same(Content.Jet2, profile.JetData);
        Assert.Same(Content.Rider2, profile.RiderData);
        Assert.Equal(new[] { 3, 4 }, new[] { profile.GetPlayerData().racesWin, profile.GetPlayerData().racesLost });
        Assert.True(Content.Jet2.IsBought && Content.Rider2.IsBought);
        Assert.False(Content.LockedPack.IsBought || Content.Jet.IsBought);
        Assert.True(Content.Level.IsCompleted());
        Assert.Equal(75.5f, Content.Level.raceTime);
        Assert.Equal(42.5f, Content.Fuel.resourceAmount);
        Assert.Equal(DateTime.Parse(used, CultureInfo.InvariantCulture), Content.Fuel.lastTimeUsed);
        Assert.Equal(0, Content.Rating.resourceAmount);
        // Using a quarter must save Fuel#42.25 with a dot decimal under de-DE, as the first entry.
        Content.Fuel.UseResource(0.25f);
        Assert.Equal("Fuel#42.25", MenuAndProfileTests.Saved().playerResourcesAmount[0]);
    }
}
