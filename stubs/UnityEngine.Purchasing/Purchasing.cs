// Stands in for Unity IAP (UnityEngine.Purchasing), the store behind Purchaser: it answers unpaid,
// so a purchase fails unless a test sets StoreController.TestPaid; a restore gives back only the
// products paid for in this run. Each request prints a line.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StoreController
    {
        /// <summary>For tests only: while true the buyer pays for every purchase. Nothing in the
        /// game or the host sets it.</summary>
        public static bool TestPaid { get; set; }

        // What each device (data folder) has bought.
        static readonly Dictionary<string, List<string>> ownedByDevice = new Dictionary<string, List<string>>();
        static List<string> owned
        {
            get
            {
                string device = Application.persistentDataPath;
                if (!ownedByDevice.TryGetValue(device, out List<string> list)) ownedByDevice[device] = list = new List<string>();
                return list;
            }
        }

        /// <summary>Answers at once whether the product was paid for.</summary>
        public static void InitiatePurchase(string productId, Action<bool> onResult)
        {
            if (TestPaid && !owned.Contains(productId)) owned.Add(productId);
            Debug.Log("[store] " + productId + (TestPaid ? ": paid" : ": not paid"));
            onResult(TestPaid);
        }

        /// <summary>Reports each product paid for so far, one call each.</summary>
        public static void RestoreTransactions(Action<string> onRestored)
        {
            Debug.Log("[store] restore: " + owned.Count + " product(s)");
            foreach (string productId in owned.ToArray()) onRestored(productId);
        }
    }
}
