/*
 * Static purchase entry point. Awake initializes the shared Purchaser, and BuyProduct maps product
 * id 1001 to its store id, subscribes the result callback, then starts the purchase.
 */
using UnityEngine;

namespace ZALNERIO
{
    public class IAPCtrl : MonoBehaviour
    {
        

        private static Purchaser _Purchaser = new Purchaser();

        private void Awake()
        {
            _Purchaser.Init();
        }

        public static void BuyProduct(string productId, System.Action<bool> iapResult)
        {
            string Opid = string.Empty;
            if (productId == "1001")
            {
                Opid = "com.helixrush1001";
            }
            _Purchaser.IapResult += iapResult;
            _Purchaser.BuyProductID(Opid);
        }
    }
}
