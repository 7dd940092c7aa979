using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the store's categories as tiles. Choosing one builds its items with the user's unlocks
/// and equipped id and hands them to the item menu.
/// </summary>
public class BSStoreCategoryMenu : MonoBehaviour {
	public ItemConfig itemConfig;
	public ScrollableContentPanel contentPanel;
	public BSStoreItemMenu itemMenu;

	/// <summary>
	/// Takes ItemConfig.instance again each time, because the store drops the cached config when
	/// it closes or resets; the item menu compares categories with this config's.
	/// </summary>
	public void Load(){
		itemConfig = ItemConfig.instance;
		contentPanel.ClearContents ();

		AddCategory (itemConfig.coinCategory);
		AddCategory (itemConfig.gemCategory);
		AddCategory (itemConfig.ballCategory);
		AddCategory (itemConfig.courtCategory);
		AddCategory (itemConfig.shoeCategory);
		AddCategory (itemConfig.capeCategory);
		AddCategory (itemConfig.moveCategory);

		gameObject.SetActive (true);
	}

	public void Hide(){
		gameObject.SetActive (false);
	}

	public void LoadCoins(){
		LoadCategory (itemConfig.coinCategory);
	}

	public void LoadGems(){
		LoadCategory (itemConfig.gemCategory);
	}

	public void LoadBalls(){
		LoadCategory (itemConfig.ballCategory);
	}

	void AddCategory(ItemCategory category){
		ScrollableContentInfo tile = contentPanel.Create ().GetComponent<ScrollableContentInfo> ();
		tile.id = category.name;
		tile.title.text = category.name;
		tile.info.text = category.description;
		tile.image.sprite = category.image.LoadAsSprite ();
		tile.onClick = (contentInfo) => LoadCategory (category);
	}

	/// <summary>
	/// Coins and gems are unlocked by code, the others by id. Opening the balls records the
	/// visit_balls tour area, which the item menu's buy-ball arrow needs.
	/// </summary>
	void LoadCategory(ItemCategory category){
		UserModel user = UserModel.instance;
		List<Item> items = null;
		int equippedItem = 0;

		if (category == itemConfig.coinCategory) {
			items = itemConfig.GenericItemList (itemConfig.coins);
			itemConfig.UpdateUnlockedItems (items, user.unlockedCodes.unlockStrings);
		} else if (category == itemConfig.gemCategory) {
			items = itemConfig.GenericItemList (itemConfig.gems);
			itemConfig.UpdateUnlockedItems (items, user.unlockedCodes.unlockStrings);
		} else if (category == itemConfig.ballCategory) {
			TourManager.UnlockTour (TourArea.visit_balls);
			items = itemConfig.GenericItemList (itemConfig.balls);
			itemConfig.UpdateUnlockedItems (items, user.unlockedBallSurfaces.unlocks);
			equippedItem = user.activeBallSurfaceItemID;
		} else if (category == itemConfig.courtCategory) {
			items = itemConfig.GenericItemList (itemConfig.courts);
			itemConfig.UpdateUnlockedItems (items, user.unlockedCourtFloors.unlocks);
			equippedItem = user.activeCourtFloorItemID;
		} else if (category == itemConfig.shoeCategory) {
			items = itemConfig.GenericItemList (itemConfig.shoes);
			itemConfig.UpdateUnlockedItems (items, user.unlockedShoes.unlocks);
			equippedItem = user.activeShoeItemID;
		} else if (category == itemConfig.capeCategory) {
			items = itemConfig.GenericItemList (itemConfig.capes);
			itemConfig.UpdateUnlockedItems (items, user.unlockedCapes.unlocks);
			equippedItem = user.activeCapeItemID;
		} else if (category == itemConfig.moveCategory) {
			items = itemConfig.GenericItemList (itemConfig.moves);
			itemConfig.UpdateUnlockedItems (items, user.unlockedMoves.unlocks);
		}

		itemMenu.equippedItem = equippedItem;
		itemMenu.Load (category, items);
	}
}
