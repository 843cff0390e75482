// Stand-in for the app store purchase component. No store is reached: every purchase answers
// unpaid (IAP_Ad.BuyFailed). Only a test's own call to AnswerPaid makes it answer paid.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance;
    bool paid;

    void Awake()
    {
        Instance = this;
    }

    public void AnswerPaid(bool value)
    {
        paid = value;
    }

    public void BuyProductID(string productId)
    {
        if (paid)
        {
            IAP_Ad.BuySuccess(productId);
        }
        else
        {
            IAP_Ad.BuyFailed(productId);
        }
    }
}
