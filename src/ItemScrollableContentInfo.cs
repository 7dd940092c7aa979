/*
 * Drives one store item button: Load binds an Item, and UpdateState picks a state that ChangeState
 * turns into price text, colors, a currency icon and the MultipleStateButton state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemScrollableContentInfo : ScrollableContentInfo {
	public Text priceText;
	public Image coinImage;
	public Image gemImage;
	public Image border;
	public Text buyText;
	public MultipleStateButton stateButton;

	/// <summary>
	/// item is set before UpdateState because the state choice reads it; id holds item.id as text,
	/// which BSStoreItemMenu parses back on click.
	/// </summary>
	public void Load(Item _item, int equippedItem){
		Clear ();

		item = _item;
		UpdateState (equippedItem);

		title.text = item.name;
		image.sprite = item.image.LoadAsSprite ();

		id = item.id.ToString ();
	}

	/// <summary>
	/// Later checks override earlier ones: a free or unlocked Permanent item gets 1, a match with
	/// equippedItem gets 2, and an unlocked Unlockable gets 3 even when equipped. For example an
	/// unlocked Permanent item whose id equals equippedItem ends at 2.
	/// </summary>
	public void UpdateState(int equippedItem){
		int state = 0;
		if (item.type == ItemType.Permanent) {
			if (item.paymentType == PaymentType.Free || item.isUnlocked) {
				state = 1;	//	equip
			}
		}

		if (equippedItem == item.id) {
			state = 2;	//	Equipped
		}

		if (item.type == ItemType.Unlockable && item.isUnlocked) {
			state = 3;	//	Unlocked
		} 

		ChangeState (state);
	}

	public void ChangeState(int state){
		if (state == 0) {
			if (item.paymentType == PaymentType.Cash) {
				string localizedPriceString = CompleteProject.Purchaser.GetLocalizedPrice (item.code);

				string localizedPriceStringStripped = string.Format ("{0:#,##0.00}", localizedPriceString);

				priceText.text = localizedPriceStringStripped;
			} else {
				// A price of 1500 shows as "1,500" in cultures with a comma group separator, and a
				// price of 0 formats to an empty string.
				priceText.text = string.Format ("{0:#,###}", item.price);
			}
		} else {
			priceText.text = string.Empty;
		}

		border.color = Color.white;
		image.color = Color.white;

		if (state == 0) {
			if (item.paymentType == PaymentType.Coin) {
				priceText.color = Color.yellow;
				buyText.color = Color.yellow;
				ShowCoinIcon ();

				// Unowned Permanent coin or gem items are drawn dimmed, and the border is dimmed
				// too when the balance cannot cover the price.
				if (item.type == ItemType.Permanent) {
					if (UserModel.instance.coins.CanAfford ((int)item.price) == false) {
						border.color = new Color (0.25f, 0.25f, 0.25f, 1f);
					}

					image.color = new Color (0.25f, 0.25f, 0.25f, 1f);
				}
			} else if (item.paymentType == PaymentType.Gem) {
				priceText.color = Color.cyan;
				buyText.color = Color.cyan;
				ShowGemIcon ();

				if (item.type == ItemType.Permanent) {
					if (UserModel.instance.gems.CanAfford ((int)item.price) == false) {
						border.color = new Color (0.25f, 0.25f, 0.25f, 1f);
					}

					image.color = new Color (0.25f, 0.25f, 0.25f, 1f);
				}
			} else {
				priceText.color = Color.green;
				buyText.color = Color.green;
				HideCurrencyIcon ();
			}
		} else {
			HideCurrencyIcon ();
		}

		// Ads items override the above with "FREE", no price and no icon, whatever the state.
		if (item.paymentType == PaymentType.Ads) {
			buyText.text = "FREE";
			priceText.text = string.Empty;
			buyText.color = Color.white;

			HideCurrencyIcon ();
		}

		stateButton.ChangeState (state);
	}

	public void HideCurrencyIcon(){
		coinImage.gameObject.SetActive (false);
		gemImage.gameObject.SetActive (false);
	}

	public void ShowCoinIcon(){
		coinImage.gameObject.SetActive (true);
		gemImage.gameObject.SetActive (false);
	}

	public void ShowGemIcon(){
		gemImage.gameObject.SetActive (true);
		coinImage.gameObject.SetActive (false);
	}
}
