/*
 * Holds the player's coins, gems, owned tanks, current tank, video-coin time and per-tank trial
 * states in one singleton. The private constructor reads each value from ES2 with a default, then
 * builds a TankData for each skin row of the config tables. Each static setter that changes a
 * value then calls Save. Save rewrites all six keys, so one change also persists every other saved
 * value.
 */
using System.Collections.Generic;
using UniRx;

/// <summary>
/// 玩家存档: coins, gems, tanks and the current game mode, saved with ES2 on every change.
/// </summary>
public class GlobalPersistanceData : Singleton<GlobalPersistanceData>
{
    /// <summary>
    /// Only the static CurrentGameMode uses this, and Save never writes it, so each launch starts
    /// in Endless.
    /// </summary>
    public enum GameMode
    {
        Endless,
        HighLevel,
        MidLevel,
    }

    const string coinKey = "GlobalPersistanceData_MyCoin";
    const string gemKey = "GlobalPersistanceData_MyGem";
    const string ownedKey = "GlobalPersistanceData_OwnedTanks";
    const string currentTankKey = "GlobalPersistanceData_MyCurrentTankID";
    const string videoCoinTimeKey = "GlobalPersistanceData_videoCoinTime";
    const string tankFreeKey = "GlobalPersistanceData_TankFree";

    public static GameMode CurrentGameMode = GameMode.Endless;

    public ReactiveProperty<int> MyCoin;
    public ReactiveProperty<int> MyGem;
    public Dictionary<int, TankData> AllTanks = new Dictionary<int, TankData>();
    public int MyCurrentTankID;
    public long videoCoinTime;
    public float SFXVolume = 1f;
    public ReviveType reviveVideo = ReviveType.none;
    /// <summary>
    /// Maps a tank id to its trial state; an id with no entry reads as state 1 in getTankFree.
    /// </summary>
    Dictionary<int, int> tankFree;

    private GlobalPersistanceData()
    {
        TjTools tools = Singleton<TjTools>.Instance;
        MyCoin = new ReactiveProperty<int>(tools.LoadES2<int>(coinKey, 0));
        MyGem = new ReactiveProperty<int>(tools.LoadES2<int>(gemKey, 0));
        MyCurrentTankID = tools.LoadES2<int>(currentTankKey, 1001);
        videoCoinTime = tools.LoadES2<long>(videoCoinTimeKey, 0);
        // With no saved list, a new player owns only tank 1001, which matches the default current
        // tank read above.
        List<int> owned = ES2.Exists(ownedKey) ? ES2.LoadList<int>(ownedKey) : new List<int> { 1001 };
        tankFree = ES2.Exists(tankFreeKey) ? ES2.LoadDictionary<int, int>(tankFreeKey) : new Dictionary<int, int>();
        // The game's tanks are the skin rows of the config tables.
        foreach (TankSkinConfigure skin in MyInfoData.gameData._TankSkinConfigure)
        {
            // A saved owned id with no skin row gets no TankData. Save writes only AllTanks keys,
            // so such an id drops out of the owned list on the next save.
            int id = int.Parse(skin.tankSkinID);
            AllTanks[id] = new TankData(owned.Contains(id));
        }
    }

    public void Save()
    {
        ES2.Save(MyCoin.Value, coinKey);
        ES2.Save(MyGem.Value, gemKey);
        ES2.Save(MyCurrentTankID, currentTankKey);
        ES2.Save(videoCoinTime, videoCoinTimeKey);
        // Ownership is stored as the list of owned ids, rebuilt from the Owned flags on each save.
        List<int> owned = new List<int>();
        foreach (var t in AllTanks)
        {
            if (t.Value.Owned.Value) owned.Add(t.Key);
        }
        ES2.Save(owned, ownedKey);
        ES2.Save(tankFree, tankFreeKey);
    }

    public static void AddCoin(int count)
    {
        Instance.MyCoin.Value += count;
        Instance.Save();
    }

    public static void AddGem(int count)
    {
        Instance.MyGem.Value += count;
        Instance.Save();
    }

    public static int GetCoinCount()
    {
        return Instance.MyCoin.Value;
    }

    /// <summary>
    /// 花费金币: false, and nothing spent, when the player has fewer coins than the cost.
    /// </summary>
    public static bool CostCoin(int count)
    {
        // Example: with 50 coins, a cost of 80 returns false and leaves 50. A cost of 30 goes
        // through AddCoin(-30), which leaves 20 and saves.
        if (Instance.MyCoin.Value < count) return false;
        AddCoin(-count);
        return true;
    }

    public static void SetMyCurrentTankID(int tankId)
    {
        Instance.MyCurrentTankID = tankId;
        Instance.Save();
    }

    public static void SetTankOwned(int tankId)
    {
        // An id with no skin row is ignored, and nothing is saved.
        if (!Instance.AllTanks.ContainsKey(tankId)) return;
        Instance.AllTanks[tankId].Owned.Value = true;
        Instance.Save();
    }

    /// <summary>
    /// free 1: the tank may still be offered for a free trial; 2: it has been tried.
    /// </summary>
    public static TankFreeData getTankFree(int tankId)
    {
        int state;
        if (!Instance.tankFree.TryGetValue(tankId, out state)) state = 1;
        return new TankFreeData(state);
    }

    public static void setTankFree(int tankId, int state)
    {
        Instance.tankFree[tankId] = state;
        Instance.Save();
    }
}

public class TankData
{
    public ReactiveProperty<bool> Owned;

    public TankData(bool owned)
    {
        Owned = new ReactiveProperty<bool>(owned);
    }
}

public class TankFreeData
{
    public ReactiveProperty<int> free;

    public TankFreeData(int state)
    {
        free = new ReactiveProperty<int>(state);
    }
}
