using UnityEngine;

/// <summary>
/// 礼包: the gift pack offer and what a bought pack grants.
/// </summary>
public class GiftPackageCtrl : MonoBehaviour
{
    public static int playCount;

    private static GiftPackageCtrl _instance;
    public static GiftPackageCtrl instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("GiftPackage");
                go.AddComponent<CanvasGroup>().alpha = 0;
                _instance = go.AddComponent<GiftPackageCtrl>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Shows the gift pack offer; the shop offers it only once.
    /// </summary>
    public static void Show()
    {
        BuyTokenUICtrl.isHaveShowGift = true;
        CanvasGroup group = instance.GetComponent<CanvasGroup>();
        group.alpha = 1;
        group.interactable = true;
        group.blocksRaycasts = true;
        AndroidBack.instance.PushBackStack(group, () => group.alpha = 0);
    }

    /// <summary>
    /// A bought pack unlocks each of its tanks.
    /// </summary>
    public void BuySucceAward(GiftPackageConfigure config)
    {
        foreach (string tank in MyInfoData.getGiftPackageTanks(config))
        {
            MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.tankSkin, int.Parse(tank));
        }
    }
}
