// Stand-in for the store (billing, not rebuilt): a purchase button asks the store, which answers
// unpaid, so the purchase ends in the failed event. Only a test's own call may make it answer paid.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        static bool paid;

        /// <summary>For a test's own call only.</summary>
        public static void AnswerPaid(bool value) { paid = value; }

        public static bool Purchase(string productId) { return paid; }
    }

    [RequireComponent(typeof(Button))]
    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public UnityEvent onPurchaseComplete = new UnityEvent();
        public UnityEvent onPurchaseFailed = new UnityEvent();

        void Start() { GetComponent<Button>().onClick.AddListener(Purchase); }

        void Purchase()
        {
            if (Store.Purchase(productId)) onPurchaseComplete.Invoke();
            else onPurchaseFailed.Invoke();
        }
    }
}
