// Stands in for Unity IAP's sample store (CompleteProject.Purchaser): unpaid, every purchase fails; only a test's own call completes one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CompleteProject
{
	public class Purchaser
	{
		public static Purchaser Instance { get; } = new Purchaser();

		// Localized prices by product id; the stand-in holds none unless the host adds them.
		public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();

		// Every product id a purchase was asked for (each one failed).
		public static readonly List<string> FailedPurchases = new List<string>();

		// Host/test: where a completed purchase is granted (the store's UnlockSpecialItem); nothing wires it by default.
		public static Action<string> PurchaseCompleted;

		public static string GetLocalizedPrice(string productId)
		{
			string price;
			return productId != null && Prices.TryGetValue(productId, out price) ? price : "";
		}

		public void BuyProductID(string productId)
		{
			FailedPurchases.Add(productId);
			Debug.Log("BuyProductID: FAIL. Not purchasing product " + productId);
		}

		// Test-only: completes a purchase of productId as the store would after a payment.
		public static void CompletePurchaseForTest(string productId)
		{
			if (PurchaseCompleted != null) PurchaseCompleted(productId);
		}
	}
}
