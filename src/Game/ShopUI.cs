using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A pack button's price label and the product it sells.
    /// </summary>
    public class BuyShowInfo
    {
        public Text priceText;
        public string productId;

        public BuyShowInfo(Text priceText, string productId)
        {
            this.priceText = priceText;
            this.productId = productId;
        }
    }

    /// <summary>
    /// 本地价格: the store's prices in the player's currency, once it has sent them.
    /// </summary>
    public class LocalMoney : MonoBehaviour
    {
        public static LocalMoney instance;
        public bool isLocalMoney;
        public Dictionary<string, string> localPrices = new Dictionary<string, string>();

        void Awake()
        {
            instance = this;
        }

        public void Refresh(List<BuyShowInfo> infos)
        {
            foreach (BuyShowInfo info in infos)
            {
                string price;
                if (localPrices.TryGetValue(info.productId, out price))
                {
                    info.priceText.text = price;
                }
            }
        }
    }

    /// <summary>
    /// 技能升级界面: closed when the shop opens over it.
    /// </summary>
    public class SkillUpgradeUICtrl : MonoBehaviour
    {
        public static SkillUpgradeUICtrl instance;

        void Awake()
        {
            instance = this;
        }

        public static void Hide()
        {
            if (instance != null)
            {
                instance.gameObject.SetActive(false);
            }
        }
    }
}
