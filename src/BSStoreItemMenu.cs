/*
 * Shows one store category as a scrollable list of item buttons and turns button clicks into
 * buying, equipping, unequipping or previewing. Load filters and orders the items, builds one
 * ItemScrollableContentInfo per item through contentPanel and registers OnItemClick on each.
 * itemsContentInfo keeps those buttons so their states can be refreshed after a purchase or an
 * equip. A purchase runs BuyItemConfirmation, which remembers the chosen button in
 * selectedItemContent, then BuyItemConfirmed from the modal, then BuyItem and UnlockItem, which
 * record ownership in UserModel and pay out any SpecialItem rewards. Hide and Load both call
 * Clear, so each category starts from an empty list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Pathfinding.Serialization.JsonFx;
using CompleteProject;

public class BSStoreItemMenu : MonoBehaviour{
	public Text title;
	public Text titleShadow;
	public Text description;

	public GameObject itemPrefab;
	public ItemCategory category;
	public List<Item> items;

	public ScrollableContentPanel contentPanel;
	public BSStoreCategoryMenu categoryMenu;
	public BSStoreMenu storeMenu;

	public GameObject infoPanel;

	/// <summary>
	/// Id of the item treated as equipped when buttons are built and refreshed; 0 means none, and
	/// Load then moves nothing to the front.
	/// </summary>
	public int equippedItem = 0;
	/// <summary>
	/// Buttons created by AddContent for the current category, in display order; Clear replaces it
	/// with a new list rather than emptying the old one.
	/// </summary>
	public List<ItemScrollableContentInfo> itemsContentInfo;

	public void Show(){
		gameObject.SetActive (true);
		infoPanel.SetActive (true);
		enabled = true;
	}

	public void Hide(){
		gameObject.SetActive (false);
		infoPanel.SetActive (false);
		enabled = false;
		Clear ();
	}

	/// <summary>
	/// Replaces the shown category: clears the old buttons, hides the category menu, orders the
	/// items, creates one button per item and then shows this menu.
	/// </summary>
	public void Load(ItemCategory newCategory, List<Item> newItems){
		Clear ();
		categoryMenu.Hide ();

		category = newCategory;
		items = new List<Item>();

		title.text = category.name;
		description.text = category.description;

		bool removeAds = false;
		if (PlayerPrefs.HasKey ("removeAds") == true && PlayerPrefs.GetInt ("removeAds", 0) == 1) {
			removeAds = true;
		}

		// Disabled items are dropped, and the rest are split so unlocked items come before locked
		// ones while each group keeps its input order; for example A unlocked, B locked, C
		// disabled and D unlocked gives A, D, B.
		List<Item> enabledAndLockedItems = new List<Item>();
		List<Item> enabledItems = new List<Item>();
		for (int j = 0, l = newItems.Count; j < l; j++) {
			if (newItems [j].isEnabled == false) {
				continue;
			}

			if (newItems [j].isUnlocked == true) {
				enabledItems.Add (newItems [j]);
			} else {
				enabledAndLockedItems.Add (newItems [j]);
			}
		}

		for(int i = 0, l = enabledItems.Count; i < l; i ++){
			items.Add (enabledItems [i]);
		}

		for(int i = 0, l = enabledAndLockedItems.Count; i < l; i ++){
			items.Add (enabledAndLockedItems [i]);
		}

		//	Add equipped item in the first position
		if (equippedItem != 0) {
			// With the order A, D, B and equippedItem equal to D's id, D is removed and reinserted
			// so the list becomes D, A, B; the loop breaks right after, so the shifted indexes are
			// never read.
			for (int i = 0, l = items.Count; i < l; i ++) {
				Item item = items [i];

				if (item.id == equippedItem) {
					items.RemoveAt (i);
					items.Insert (0, item);

					break;
				}
			}
		}

		//create contents
		bool isFirstNotUnlockedBall = false;
		// Buttons are created in the order of items, so the ordering above is the on-screen order.
		for(int i = 0, l = items.Count; i < l; i ++){
			Item item = items [i];
			ItemScrollableContentInfo itemContentInfo = AddContent (item);

			//tour ball only adds to the first not unlocked ball
			if (isFirstNotUnlockedBall == false && item.isUnlocked == false && category == categoryMenu.itemConfig.ballCategory) {
				isFirstNotUnlockedBall = true;

				// The flag makes only the first locked ball in the list get a tour arrow, and only
				// while the buy_ball step is not yet unlocked; the arrow also requires the
				// visit_balls area first.
				if (TourManager.IsTourUnlocked (TourArea.buy_ball) == false) {
					TourSpot tourSpot = new TourSpot ();
					tourSpot.area = TourArea.buy_ball;
					tourSpot.requiredAreas = new TourArea[]{TourArea.visit_balls};
					tourSpot.arrowRotation = -135;
					tourSpot.arrowOffset = Vector3.up*10;

					TourManager.AddArrowSpawner (itemContentInfo.GetComponent<Button> (), tourSpot);
				}
			}
		}

		Show ();
	}

	/// <summary>
	/// Re-runs each button's state choice against equippedItem, skipping entries that are null or
	/// destroyed.
	/// </summary>
	private void UpdateStates(){
		for(int i = 0, l = itemsContentInfo.Count; i < l; i ++){
			if (itemsContentInfo[i] != null) {
				itemsContentInfo [i].UpdateState (equippedItem);
			}
		}
	}

	/// <summary>
	/// Takes a button from contentPanel, loads it with the item and the current equippedItem,
	/// routes its click to OnItemClick and records it so UpdateStates and ChangeItemsState can
	/// reach it.
	/// </summary>
	private ItemScrollableContentInfo AddContent(Item item){
		GameObject contentGameObject = contentPanel.Create ();
		ItemScrollableContentInfo  itemContentInfo = contentGameObject.GetComponent<ItemScrollableContentInfo> ();

		itemContentInfo.Load (item, equippedItem);
		itemContentInfo.onClick = OnItemClick;
		itemsContentInfo.Add (itemContentInfo);

		return itemContentInfo;
	}

	/// <summary>
	/// Expects items to be non-null, since it is cleared in place; also resets the panel's
	/// contents, cache and scroll position so the next Load starts at the top.
	/// </summary>
	public void Clear(){
		itemsContentInfo = new List<ItemScrollableContentInfo>();
		category = null;
		items.Clear ();
		contentPanel.ClearContents ();
		contentPanel.ClearCache ();
		contentPanel.ResetPosition ();
	}

	/// <summary>
	/// Closes this menu before the category menu shows coins; used as the "YES" action when coins
	/// run short.
	/// </summary>
	public void ShowCoinShop(){
		Hide ();
		categoryMenu.LoadCoins ();
	}

	public void ShowGemShop(){
		Hide ();
		categoryMenu.LoadGems ();
	}

	/// <summary>
	/// When a GIF filename is set, no sprite is loaded and the filename is passed as the modal's
	/// gifFilename instead.
	/// </summary>
	void PreviewItem(Item item, string header = ""){
		Sprite image = null;

		if (item.gifFilename != null && item.gifFilename.Length > 0) {
			//	GIF
		} else {
			image = item.image.LoadAsSprite ();
		}

		ModalPanel.Show (item.name, image, null, null, null, "OK", null, null, header, string.Empty, item.gifFilename, IconizeButton.None);
	}

	void UnlockItem(ItemScrollableContentInfo itemContentInfo){
		Item item = itemContentInfo.item;

		UnlockItem (item);

	}

	/// <summary>
	/// Permanent and Unlockable items become owned and are titled "Unlocked"; any other type is
	/// only "Received" and keeps isUnlocked as it was. The id is then recorded in the UserModel
	/// collection for the current category, found by comparing category with each config category;
	/// a category matching none records nothing.
	/// </summary>
	void UnlockItem(Item item){
		string title = "Received";
		if (item.type == ItemType.Permanent || item.type == ItemType.Unlockable) {
			item.isUnlocked = true;
			title = "Unlocked";
		}

		PreviewItem (item, title);

		if (category == categoryMenu.itemConfig.ballCategory) {
			UserModel.instance.unlockedBallSurfaces.Unlock (item.id);
		} else if (category == categoryMenu.itemConfig.courtCategory) {
			UserModel.instance.unlockedCourtFloors.Unlock (item.id);
		} else if (category == categoryMenu.itemConfig.shoeCategory) {
			UserModel.instance.unlockedShoes.Unlock (item.id);
		} else if (category == categoryMenu.itemConfig.capeCategory) {
			UserModel.instance.unlockedCapes.Unlock (item.id);
		} else if (category == categoryMenu.itemConfig.moveCategory) {
			UserModel.instance.unlockedMoves.Unlock (item.id);
		}

		// The as cast gives null for a plain Item, and SpecialItemReward then does nothing.
		SpecialItemReward (item as SpecialItem);
	}

	/// <summary>
	/// Looks up the gem-shop item by code and grants it like a purchase, refreshing the buttons
	/// before the unlock and preview run.
	/// </summary>
	public void UnlockSpecialItem(string code){
		SpecialItem specialItem = ItemConfig.instance.GetGemItemViaCode (code);
		//automatically unlock permanent items
		if(specialItem.type == ItemType.Permanent || specialItem.type == ItemType.Unlockable){
			specialItem.isUnlocked = true;
		}

		UpdateStates ();

		//will award the item
		UnlockItem (specialItem as Item);
	}

	/// <summary>
	/// Each currency reward is saved right after it is earned. The "removeads" code sets the
	/// removeAds preference that Load reads.
	/// </summary>
	void SpecialItemReward(SpecialItem specialItem){
		
		if (specialItem != null) {
			if (specialItem.coins > 0) {
				UserModel.instance.coins.Earn (specialItem.coins);
				UserModel.instance.SaveLocal (null);
			}
			if (specialItem.gems > 0) {
				UserModel.instance.gems.Earn (specialItem.gems);
				UserModel.instance.SaveLocal (null);
			}

			// Unlock codes are optional; each listed code is added to unlockedCodes.
			if (specialItem.unlockCodes != null) {
				for (int i = 0, l = specialItem.unlockCodes.Count; i < l; i ++) {
					UserModel.instance.unlockedCodes.Unlock (specialItem.unlockCodes [i]);
				}
			}

			if (specialItem.code == "removeads") {
				PlayerPrefs.SetInt ("removeAds", 1);
				PlayerPrefs.Save ();
			}
		}

	}

	/// <summary>
	/// Linear search by item code over the current category's buttons; returns null when none
	/// matches.
	/// </summary>
	public ItemScrollableContentInfo GetContentInfoByCode(string code){
		for (int i = 0, l = itemsContentInfo.Count; i < l; i ++) {
			Debug.Log ("item content " + itemsContentInfo [i]);
			Debug.Log ("item content title " + itemsContentInfo [i].title);
			Debug.Log ("item " + itemsContentInfo [i].item);
			if (itemsContentInfo [i].item.code == code) {
				return itemsContentInfo [i];
			}
		}

		return null;
	}

	/// <summary>
	/// Set by BuyItemConfirmation and read by BuyItemConfirmed, which the modal calls back without
	/// arguments, so the chosen button has to be stored here first.
	/// </summary>
	ItemScrollableContentInfo selectedItemContent;
	public void BuyItemConfirmation(ItemScrollableContentInfo itemContentInfo){
		selectedItemContent = itemContentInfo;

		Item item = selectedItemContent.item;

		// The confirm label depends on payment type: a coin item priced 250 shows
		// "<color=yellow>250</color>" with a coin icon, cash items show the store's localized
		// price and ads items show "WATCH VIDEO".
		string message = "BUY";
		IconizeButton icon = IconizeButton.None;
		if (item.paymentType == PaymentType.Coin) {
			message = "<color=yellow>"+item.price+"</color>";
			icon = IconizeButton.Coin;
		} else if (item.paymentType == PaymentType.Gem) {
			message = "<color=cyan>"+item.price+"</color>";
			icon = IconizeButton.Gem;
		} else if (item.paymentType == PaymentType.Cash) {
			message = "<color=lime>" + CompleteProject.Purchaser.GetLocalizedPrice(item.code) + "</color>";
		} else if (item.paymentType == PaymentType.Ads) {
			message = "WATCH VIDEO";
		}

		Sprite image = null;
		if (item.gifFilename != null && item.gifFilename.Length > 0) {
			//	GIF
		} else {
			image = item.image.LoadAsSprite ();
		}

		ModalPanel.Show (item.name, image, BuyItemConfirmed, null, null, message, "CLOSE", null, "BUY", string.Empty, item.gifFilename, icon);
	}

	/// <summary>
	/// Spend on coins or gems returns whether the balance covered the price; only then is the item
	/// granted, otherwise a modal offers the matching shop. Cash items are handed to storeMenu and
	/// are not granted here.
	/// </summary>
	public void BuyItemConfirmed(){
		ItemScrollableContentInfo itemContentInfo = selectedItemContent;
		if (itemContentInfo.item.paymentType == PaymentType.Coin) {
			if (UserModel.instance.coins.Spend ((int)itemContentInfo.item.price)) {
				BuyItem (itemContentInfo);
			} else {
				ModalPanel.Show ("Not enough <color=yellow>COINS</color>. Get more?", null, ShowCoinShop, null, null, "YES", "NO", null, string.Empty, string.Empty, string.Empty, IconizeButton.None);
			}
		} else if (itemContentInfo.item.paymentType == PaymentType.Gem) {
			if (UserModel.instance.gems.Spend ((int)itemContentInfo.item.price)) {
				BuyItem (itemContentInfo);
			} else {
				ModalPanel.Show ("Not enough <color=cyan>GEMS</color>. Get more?", null, ShowGemShop, null, null, "YES", "NO", null, string.Empty, string.Empty, string.Empty, IconizeButton.None);
			}
		} else if (itemContentInfo.item.paymentType == PaymentType.Cash) {
			storeMenu.BuyItemByCode (itemContentInfo.item.code);
		} else if (itemContentInfo.item.paymentType == PaymentType.Ads) {
			// The callback captures the local itemContentInfo, so a later confirmation that
			// replaces selectedItemContent does not change which item the video rewards.
			IronSourceManager.Instance.ShowRewardedVideo (() => {
				BuyItem (itemContentInfo);
			}, itemContentInfo.item.code);
		}
	}

	/// <summary>
	/// Buttons are refreshed before UnlockItem so the new ownership shows, and the user model is
	/// saved last, after all unlocks and rewards are applied.
	/// </summary>
	public void BuyItem(ItemScrollableContentInfo itemContentInfo){
		if ((itemContentInfo == null)) {
			return;
		}

		// Analytics Code
		AnalyticsManager.instance.BuyItem(itemContentInfo);

		//automatically unlock permanent items
		if(itemContentInfo.item.type == ItemType.Permanent || itemContentInfo.item.type == ItemType.Unlockable){
			itemContentInfo.item.isUnlocked = true;
		}
		UpdateStates ();

		//will award the item
		UnlockItem (itemContentInfo);

		UserModel.instance.SaveLocal (null);
	}

	/// <summary>
	/// stateButton.currentState picks the action: 0 buys, 1 equips, 2 unequips and 3 previews.
	/// </summary>
	public void OnItemClick(ScrollableContentInfo contentInfo){
		string id = contentInfo.id;
		ItemScrollableContentInfo itemContentInfo = contentInfo as ItemScrollableContentInfo;

		if (itemContentInfo.stateButton.currentState == 0) {	//BUY
			BuyItemConfirmation (itemContentInfo);
		} else if (itemContentInfo.stateButton.currentState == 1) {		//EQUIP
			Item item = null;
			// id was set from item.id in ItemScrollableContentInfo.Load, so it parses back to the
			// item id; the active id changes only when the config finds an item of the current
			// category with that id.
			int contentID = int.Parse (id);
			if (category == categoryMenu.itemConfig.ballCategory) {
				item = categoryMenu.itemConfig.GetBallSurfaceItem (contentID);

				if (item != null) {
					UserModel.instance.activeBallSurfaceItemID = contentID;
				}
			} else if (category == categoryMenu.itemConfig.courtCategory) {
				item = categoryMenu.itemConfig.GetCourtFloorItem (contentID);

				if (item != null) {
					UserModel.instance.activeCourtFloorItemID = contentID;
				}
			} else if (category == categoryMenu.itemConfig.shoeCategory) {
				item = categoryMenu.itemConfig.GetShoeItem (contentID);

				if (item != null) {
					UserModel.instance.activeShoeItemID = contentID;
				}
			} else if (category == categoryMenu.itemConfig.capeCategory) {
				item = categoryMenu.itemConfig.GetCapeItem (contentID);

				if (item != null) {
					UserModel.instance.activeCapeItemID = contentID;
				}
			}

			// Every other button showing equipped goes back to equip before this one becomes
			// equipped; Back then closes the item menu and reloads the categories.
			ChangeItemsState (itemContentInfo, 2, 1);
			itemContentInfo.ChangeState (2);

			BSStoreMenu.Instance ().Back ();
		} else if (itemContentInfo.stateButton.currentState == 2) {		//EQUIPPED		
			// Unequipping sets the category's active id to 0, meaning nothing is equipped.
			itemContentInfo.ChangeState (1);
			if (category == categoryMenu.itemConfig.ballCategory) {
				UserModel.instance.activeBallSurfaceItemID = 0;
			} else if (category == categoryMenu.itemConfig.courtCategory) {
				UserModel.instance.activeCourtFloorItemID = 0;
			} else if (category == categoryMenu.itemConfig.shoeCategory) {
				UserModel.instance.activeShoeItemID = 0;
			} else if (category == categoryMenu.itemConfig.capeCategory) {
				UserModel.instance.activeCapeItemID = 0;
			}
			BSStoreMenu.Instance ().Back ();

		} else if (itemContentInfo.stateButton.currentState == 3) {		//PREVIEW
			PreviewItem (contentInfo.item, "UNLOCKED");
		}
	}

	/// <summary>
	/// Skips excemptedContent by reference and moves only buttons currently in fromState.
	/// </summary>
	public void ChangeItemsState(ItemScrollableContentInfo excemptedContent, int fromState, int toState){
		for (int i = 0, l = itemsContentInfo.Count; i < l; i ++) {
			if (itemsContentInfo [i] != excemptedContent && itemsContentInfo [i].stateButton.currentState == fromState) {
				itemsContentInfo [i].ChangeState (toState);
			}
		}
	}
}
