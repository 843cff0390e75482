/*
 * Checks MyInfoData's stat tables and how a tank entity's starting stats are built from them. A
 * level row is combined with a skin row and raised by the player's tank upgrades, and AI health is
 * scaled by the AI level's bloodPercent. Each test builds bare entities with Tank, fills them
 * through addTankEntityBasicData and compares a one-line dump of fifteen stat components. A change
 * in a table value or in the order of components shows up as a string mismatch. The lookup test
 * pins which lookups return null for absent keys and which return a row.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;
using L = GameComponentsLookup;

// MyInfoData's tables (src/Resources/GameData.json) and a tank entity's starting stats.
public class ConfigTests
{
    /// <summary>
    /// Adds only the tank flag, id and skin; addTankEntityBasicData adds the stat components.
    /// </summary>
    static GameEntity Tank(int id, string skin)
    {
        GameEntity e = Contexts.sharedInstance.game.CreateEntity();
        e.isTank = true;
        e.AddID(id);
        e.AddTankSkinID(skin);
        return e;
    }

    /// <summary>
    /// Component indices in the order the expected strings list them; reordering here changes every
    /// expected string.
    /// </summary>
    static readonly int[] order = { L.Level, L.Exp, L.Health, L.Attack, L.ExtraSpeed, L.MoreAttackSpeed, L.ShootRange,
        L.ShellSpeed, L.BagCount, L.CurrentBagCount, L.Crit, L.AttenuationCoefficient, L.AttackRange, L.Through, L.Elastic };

    // The stat components in that order, each as its fields' values (ExtraSpeed: extra/speed/rate).
    static string Stats(GameEntity e)
    {
        // Reads each component's public fields by reflection and prints them invariant with at
        // most three decimals, so 0.92700005 prints 0.927. Bool is not IFormattable, so its format
        // is ignored and it prints False.
        return string.Join(" ", order.Select(i => e.GetComponent(i)).Select(c => string.Join("/",
            c.GetType().GetFields().Select(f => string.Format(CultureInfo.InvariantCulture, "{0:0.###}", f.GetValue(c))))));
    }

    [Fact]
    public void TankEntityGetsLevelRowTimesSkinRowWithThePlayersUpgradeAndTheAiBlood()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            // The tables' decimal points read the same on a device whose culture uses a decimal comma.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            GameEntity player = Tank(MyInfoData.ID, "3001");
            MyInfoData.addTankEntityBasicData(player, 0, null);
            // Level argument 0 yields Lv 1; in the later cases 1 yields 2 and 2 yields 3.
            Assert.Equal("1 0 90 12 0/5/1 0.9/0 10 22 3 3 5 0.5 2 False False", Stats(player));

            // Tank 3's unlock, then its level 1 (hp 5, attack 4, move 2, attack speed 3, range 2, crit 1 %).
            GameEvent.eventTankUpgradeSuccess.Invoke(3, TankUpgradeState.UpgradeSuccess);
            GameEvent.eventTankUpgradeSuccess.Invoke(3, TankUpgradeState.UpgradeSuccess);
            player = Tank(MyInfoData.ID, "3001");
            MyInfoData.addTankEntityBasicData(player, 0, null);
            // Each raised stat is the base times one plus its percent: 90 × 1.05 = 94.5, 12 × 1.04
            // = 12.48, 5 × 1.02 = 5.1, 0.9 × 1.03 = 0.927, 10 × 1.02 = 10.2 and 5 × 1.01 = 5.05.
            Assert.Equal("1 0 94.5 12.48 0/5.1/1 0.927/0 10.2 22 3 3 5.05 0.5 2 False False", Stats(player));

            // A computer tank: no upgrade, health times AI level 3's bloodPercent 1.2.
            GameEntity ai = Tank(MyInfoData.ID + 1, "3001");
            MyInfoData.addTankEntityBasicData(ai, 2, "3");
            // Before the 1.2 factor the rows give 126 health (151.2 / 1.2). The player's upgrade
            // percentages are not applied here.
            Assert.Equal("3 200 151.2 16.8 0/5.4/1 1.08/0 11 24.2 4 4 7 0.5 2 False False", Stats(ai));
        });
    }

    [Fact]
    public void MissingRowsGiveNoStatsOrTheLevelRowAloneAndAnUnknownAiLevelThrows()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            GameEntity none = Tank(MyInfoData.ID, "1001");
            MyInfoData.addTankEntityBasicData(none, 9, null);
            // With level argument 9 the entity gets no stat components at all.
            Assert.False(none.HasComponent(L.Level) || none.HasComponent(L.Health));

            GameEntity plain = Tank(MyInfoData.ID + 1, "9001");
            MyInfoData.addTankEntityBasicData(plain, 1, null);
            // Skin 9001 has no row, so these are the level-2 row's values alone.
            Assert.Equal("2 100 120 12 0/5.2/1 1.1/0 10.5 21 3 3 6 0.5 2 False False", Stats(plain));

            // An AI level with no info row throws instead of skipping the blood factor.
            Assert.Throws<NullReferenceException>(() => MyInfoData.addTankEntityBasicData(Tank(5, "1001"), 0, "9"));
        });
    }

    [Fact]
    public void LookupsReturnShippedRowsAndNullForAbsentKeys()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            // Init at the start rewrote the "tankr" names.
            Assert.Equal("坦克1", MyInfoData.gameData._NameConfigure[5].RangeName);
            Assert.DoesNotContain(MyInfoData.gameData._NameConfigure, n => n.RangeName.Contains("tankr"));

            Assert.Equal("180", MyInfoData.getLevelData(4).Health);
            Assert.Null(MyInfoData.getLevelData(5));
            Assert.Equal("1.2", MyInfoData.getTankSkinConfigure("2001").Health);
            // An absent skin id still yields a row, unlike the other lookups here, which return
            // null.
            Assert.Equal("0", MyInfoData.getTankSkinConfigure("x").BagCount);
            Assert.Equal("1.2", MyInfoData.getAIInfoConfigure(3).bloodPercent);
            Assert.Null(MyInfoData.getAIInfoConfigure("4"));
            Assert.Equal("Upgrade complete!", MyInfoData.getTextConfigure(249).Content);
            Assert.Null(MyInfoData.getTextConfigure("2"));
            // Same checks identity: 3005 must resolve to the shared tank-3 table and 8 to the
            // tank-1 table.
            Assert.Same(MyInfoData.gameData._Tank3UpgradeConfig, MyInfoData.getTankUpgradeConfig(3005));
            Assert.Same(MyInfoData.gameData._Tank1UpgradeConfig, MyInfoData.getTankUpgradeConfig(8));
            Assert.Equal("0", TankUpgradeManager.Instance.GetTankUpgradeConfig(1001).level);
            // TankUpgradeManager's lookup returns null for 3005, where MyInfoData's returns a
            // table.
            Assert.Null(TankUpgradeManager.Instance.GetTankUpgradeConfig(3005));
            Assert.Equal("5", MyInfoData.getTaskConfig(0).level1);
            Assert.Null(MyInfoData.getTaskConfig(8));
            Assert.NotNull(MyInfoData.getTotalTaskConfig(7));
            Assert.Null(MyInfoData.getTotalTaskConfig(8));
            Assert.Equal("300", MyInfoData.GetBoxConfig(3).coin);
            Assert.Null(MyInfoData.GetBoxConfig(4));
            // An unknown commodity gives an empty tank list but a null configure row.
            Assert.Equal(new[] { "5002", "6001" }, MyInfoData.getGiftPackageTanks("commodity22"));
            Assert.Empty(MyInfoData.getGiftPackageTanks("commodity99"));
            Assert.Null(MyInfoData.getGiftPackageConfigure("commodity99"));
            // Tables no job reads load empty.
            Assert.Null(MyInfoData.getMapConfigure("1"));
            Assert.Null(MyInfoData.getBloodConfigure("1"));
        });
    }
}
