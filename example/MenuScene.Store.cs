/*
 * Builds the store and the free-coin offers under the menu root. BSStoreMenu owns an inactive
 * StorePanel holding a category list and an item list. Each list is a ScrollRect with a
 * ScrollableContentPanel fed by an inactive tile prefab. The category menu, item menu and store
 * are cross-linked so each can reach the others, the purchase callback is bound to the item menu,
 * and two buttons on the root call Display and DisplayBalls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The store inside "ScreenTest", and the free-coin offers.
public static partial class MenuScene
{
	static BSStoreMenu BuildStore(Transform root)
	{
		var storeGo = SceneKit.Obj("Store", root);
		var store = storeGo.AddComponent<BSStoreMenu>();
		var panel = SceneKit.Obj("StorePanel", storeGo.transform, false).transform;
		store.storePanel = panel.gameObject;
		store.logoImageObject = SceneKit.Add<RectTransform>("Logo", panel).gameObject;
		store.infoPanel = SceneKit.Obj("InfoPanel", panel, false);
		store.loadingText = SceneKit.Label("Loading", panel);
		store.loadingText.gameObject.SetActive(false);

		var categories = SceneKit.Add<BSStoreCategoryMenu>("Categories", panel, false);
		// The tile prefab is parented to the store object, so it is not one of the list's
		// children.
		categories.contentPanel = ContentPanel("CategoryList", categories.transform, CategoryTile(storeGo.transform));

		var items = SceneKit.Add<BSStoreItemMenu>("Items", panel, false);
		items.title = SceneKit.Label("Title", items.transform);
		items.titleShadow = SceneKit.Label("TitleShadow", items.transform);
		items.description = SceneKit.Label("Description", items.transform);
		items.contentPanel = ContentPanel("ItemList", items.transform, ItemTile(storeGo.transform));
		items.categoryMenu = categories;
		items.storeMenu = store;
		// The item menu shares the store's infoPanel object rather than having its own.
		items.infoPanel = store.infoPanel;
		items.items = new List<Item>();
		items.itemsContentInfo = new List<ItemScrollableContentInfo>();
		// Assigning with = replaces any earlier handler on PurchaseCompleted, so the most recently
		// built store's item menu is the one called after a purchase.
		CompleteProject.Purchaser.PurchaseCompleted = items.UnlockSpecialItem;

		// The links run both ways: categories to items here, items to categories above, and the
		// store to both.
		categories.itemMenu = items;
		store.categoryMenu = categories;
		store.itemMenu = items;
		SceneKit.Button("StoreBack", panel, store.Back);
		SceneKit.Button("StoreReset", panel, store.Reset);
		// These two buttons sit on the root, outside the inactive StorePanel, so they are present
		// before the store is displayed.
		SceneKit.Button("StoreButton", root, store.Display);
		SceneKit.Button("BallStoreButton", root, store.DisplayBalls);

		BuildFreeCoins(root);
		return store;
	}

	static ScrollableContentPanel ContentPanel(string name, Transform parent, GameObject prefab)
	{
		var go = SceneKit.Obj(name, parent);
		go.AddComponent<ScrollRect>();
		var content = go.AddComponent<ScrollableContentPanel>();
		content.contentPanel = SceneKit.Add<RectTransform>("Content", go.transform).gameObject;
		// The prefab is not instantiated here; the panel only keeps a reference to it.
		content.contentPrefab = prefab;
		return content;
	}

	// Tile prefabs: kept inactive beside the store, copied by ScrollableContentPanel.Create.
	static GameObject CategoryTile(Transform parent)
	{
		var tile = SceneKit.Add<RectTransform>("CategoryTile", parent, false);
		var info = tile.gameObject.AddComponent<ScrollableContentInfo>();
		// The shared parts go first; ItemTile then adds the price, currency icons, border and
		// state button.
		TileParts(info);
		tile.gameObject.AddComponent<Button>().onClick.AddListener(info.OnClick);
		return tile.gameObject;
	}

	static GameObject ItemTile(Transform parent)
	{
		var tile = SceneKit.Add<RectTransform>("ItemTile", parent, false);
		var info = tile.gameObject.AddComponent<ItemScrollableContentInfo>();
		TileParts(info);
		info.priceText = SceneKit.Label("Price", tile);
		info.buyText = SceneKit.Label("Buy", tile, "BUY");
		info.coinImage = SceneKit.Add<Image>("CoinIcon", tile);
		info.gemImage = SceneKit.Add<Image>("GemIcon", tile);
		info.border = SceneKit.Add<Image>("Border", tile);
		info.stateButton = SceneKit.Add<MultipleStateButton>("State", tile);
		info.stateButton.states = new List<GameObject>();
		// The state objects are added in this order, so states[0] is Buy, [1] Equip, [2] Equipped
		// and [3] Unlocked.
		foreach (string state in new[] { "Buy", "Equip", "Equipped", "Unlocked" })
			info.stateButton.states.Add(SceneKit.Obj(state, info.stateButton.transform));
		tile.gameObject.AddComponent<Button>().onClick.AddListener(info.OnClick);
		return tile.gameObject;
	}

	static void TileParts(ScrollableContentInfo info)
	{
		info.title = SceneKit.Label("Title", info.transform);
		info.info = SceneKit.Label("Info", info.transform);
		info.image = SceneKit.Add<Image>("Image", info.transform);
	}

	// The free-coin strip (one FreeCoinButton per offer, the watch-ads button) and the free-offers popup.
	static void BuildFreeCoins(Transform root)
	{
		var strip = SceneKit.Obj("FreeCoins", root).transform;
		foreach (string offer in new[] { "WatchVideo", "VisitPage", "PartnerApp" })
		{
			var button = SceneKit.Add<FreeCoinButton>(offer, strip);
			// Each offer's config is loaded from Resources at FreeCoins/ plus the offer name;
			// Resources.Load returns null when no such asset exists.
			button.config = Resources.Load<FreeCoinConfig>("FreeCoins/" + offer);
			button.icon = SceneKit.Add<Image>("Icon", button.transform);
			button.label = SceneKit.Label("Label", button.transform, offer);
			button.gameObject.AddComponent<CanvasGroup>();
			button.gameObject.AddComponent<Button>().onClick.AddListener(button.OnClick);
		}
		var watchAds = SceneKit.Add<WatchAdsButton>("WatchAds", strip);
		watchAds.gameObject.AddComponent<Button>().onClick.AddListener(watchAds.OnClick);

		var popup = SceneKit.Add<FreePopupController>("FreePopup", root);
		var t = popup.transform;
		// Only the transform of the FreeCoinButton is stored; its click calls ShowFreePopUp.
		popup.freeCoinButton = SceneKit.Button("FreeCoinButton", t, popup.ShowFreePopUp).transform;
		popup.BlackBG = SceneKit.Obj("BlackBG", t, false);
		popup.blackFade = SceneKit.Obj("BlackFade", t, false);
		// BlackBG, BlackFade and Holder start inactive. The offer buttons, the grid and NoOffers
		// all live under Holder.
		popup.holder = SceneKit.Obj("Holder", t, false);
		popup.grid = popup.holder.AddComponent<UIGrid>();
		var h = popup.holder.transform;
		popup.kalyeCrush = SceneKit.Button("KalyeCrush", h, popup.OnClickKalyeCrush).gameObject;
		popup.juanSlashMan = SceneKit.Button("JuanSlashMan", h, popup.OnClickJuanSlashMan).gameObject;
		popup.mustGoUp = SceneKit.Button("MustGoUp", h, popup.OnClickMustGoUp).gameObject;
		popup.hararun = SceneKit.Button("Hararun", h, popup.OnClickHarurun).gameObject;
		popup.facebook = SceneKit.Button("Facebook", h, popup.OnClickFacebookShare).gameObject;
		popup.twitter = SceneKit.Button("Twitter", h, popup.OnClickTwitterFollow).gameObject;
		popup.noOffers = SceneKit.Obj("NoOffers", h, false);
		popup.closeButton = SceneKit.Button("Close", t, popup.HideFreePopUp).gameObject;
		// The close button is created and then deactivated, so it starts hidden.
		popup.closeButton.SetActive(false);
	}
}
