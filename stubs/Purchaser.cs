// Stand-in for the store's billing (the Purchaser script over Unity IAP): not rebuilt. Every purchase
// answers unpaid, unless a test sets AnswerPaid.
using System;
using UnityEngine;

public class Purchaser
{
    /// <summary>
    /// Makes purchases answer paid. Nothing in src/ or example/ sets it: only a test's own call may.
    /// </summary>
    public static bool AnswerPaid;

    public event Action<bool> IapResult;

    public void Init() { Debug.Log("[Billing] init"); }

    /// <summary>Answers the purchase once, then clears the subscribers.</summary>
    public void BuyProductID(string productId)
    {
        bool paid = AnswerPaid;
        Debug.Log("[Billing] buy " + productId + ": " + (paid ? "paid" : "not paid"));
        Action<bool> result = IapResult;
        IapResult = null;
        if (result != null) result(paid);
    }
}
