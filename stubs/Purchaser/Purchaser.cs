// Stands in for Unity IAP's sample store (CompleteProject.Purchaser): unpaid, every purchase fails; only a test's own call completes one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CompleteProject
{
	public class Purchaser
	{
		public static Purchaser Instance { get; } = new Purchaser();

		// Every product id a purchase was asked for (each one failed).
		public static readonly List<string> FailedPurchases = new List<string>();

		// Host/test: where a completed purchase is granted (the store's UnlockSpecialItem, wired by the menu scene's store builder).
		public static Action<string> PurchaseCompleted;

		// An unpaid store has no localized prices.
		public static string GetLocalizedPrice(string productId) { return ""; }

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
