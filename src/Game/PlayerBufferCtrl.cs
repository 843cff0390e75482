/*
 * Keeps three saved maps from multiplier to charges left. Each is loaded from ES2 when the
 * singleton's fields are initialized, or starts empty when no save exists. Each Add method passes
 * its map and key to the shared Add.
 */
using System.Collections.Generic;
using UniRx;

/// <summary>
/// 倍数卡: the coin, gem and exp cards, each a map from multiplier (2 or 5) to the charges left.
/// </summary>
public class PlayerBufferCtrl : Singleton<PlayerBufferCtrl>
{
    public const int doubleTimes = 2;
    public const int fivetimes = 5;

    public ReactiveProperty<Dictionary<int, int>> coinBuffer = Load("PlayerBufferCtrl_coinBuffer");
    public ReactiveProperty<Dictionary<int, int>> gemBuffer = Load("PlayerBufferCtrl_gemBuffer");
    public ReactiveProperty<Dictionary<int, int>> expBuffer = Load("PlayerBufferCtrl_expBuffer");

    private PlayerBufferCtrl() { }

    static ReactiveProperty<Dictionary<int, int>> Load(string key)
    {
        return new ReactiveProperty<Dictionary<int, int>>(ES2.Exists(key) ? ES2.LoadDictionary<int, int>(key) : new Dictionary<int, int>());
    }

    public void AddCoinBufffer(int times, int count)
    {
        Add(coinBuffer, times, count, "PlayerBufferCtrl_coinBuffer");
    }

    public void AddGemBufffer(int times, int count)
    {
        Add(gemBuffer, times, count, "PlayerBufferCtrl_gemBuffer");
    }

    public void AddExpBuffer(int times, int count)
    {
        Add(expBuffer, times, count, "PlayerBufferCtrl_expBuffer");
    }

    void Add(ReactiveProperty<Dictionary<int, int>> buffer, int times, int count, string key)
    {
        // The copy is assigned back so the ReactiveProperty gets a new reference and notifies its
        // subscribers; changing the same dictionary in place would not notify them.
        Dictionary<int, int> charges = new Dictionary<int, int>(buffer.Value);
        int left;
        charges.TryGetValue(times, out left);
        // Example: 3 charges plus -5 gives 0, never a negative count. A multiplier with no entry
        // counts as 0.
        charges[times] = System.Math.Max(0, left + count);
        buffer.Value = charges;
        ES2.Save(charges, key);
    }
}
