/*
 * Defines the shop item catalogue as a ScriptableObject that is loaded lazily from Resources. It
 * holds category headers and typed lists for coins, gems, balls, courts, shoes, capes and moves.
 * Lookups scan one list and return the first item with a matching id or code, or null. Items
 * reference assets through RuntimeAsset, which stores a Resources path and loads and caches the
 * object on first access. Unlock flags exist only at runtime and are set from lists of unlocked
 * codes or ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ItemConfig : ScriptableObject
{
	private static ItemConfig _instance;

	public string title;
	public string description;

	public ItemCategory coinCategory;
	public List<SpecialItem> coins;
	public ItemCategory gemCategory;
	public List<SpecialItem> gems;

	public ItemCategory ballCategory;
	public List<BallSurfaceItem> balls;
	public ItemCategory courtCategory;
	public List<CourtFloorItem> courts;
	public ItemCategory shoeCategory;
	public List<ShoeItem> shoes;
	public ItemCategory capeCategory;
	public List<CapeItem> capes;

	public ItemCategory moveCategory;
	public List<MovesItem> moves;

	/// <summary>
	/// Loads Items/Items on first access and then reuses it. If the asset is missing, the result
	/// stays null and the next access tries to load it again.
	/// </summary>
	public static ItemConfig instance {
		get {
			if (_instance == null) _instance = Resources.Load<ItemConfig>("Items/Items");
			return _instance;
		}
	}

	/// <summary>
	/// Unloads the cached asset and forgets it, so the next access to instance loads a fresh copy.
	/// </summary>
	public static void ClearCache() {
		Resources.UnloadAsset(_instance);
		_instance = null;
	}

    /// <summary>
    /// Maps each listed team to a fixed court id. Any other team keeps id 0, which resolves to a
    /// court with id 0 if one exists, or null.
    /// </summary>
    public CourtFloorItem GetTeamCourt(Teams team) {
        int id = 0;
        if (team == Teams.Alaska)
            id = 9;
        else if (team == Teams.BarakoBull)
            id = 8;
        else if (team == Teams.Blackwater)
            id = 7;
        else if (team == Teams.Ginebra)
            id = 10;
        else if (team == Teams.GlobalPort)
            id = 13;
        else if (team == Teams.Kia)
            id = 12;
        else if (team == Teams.Meralco)
            id = 11;
        else if (team == Teams.NLEX)
            id = 2;
        else if (team == Teams.Purefoods)
            id = 1;
        else if (team == Teams.RainOrShine)
            id = 14;
        else if (team == Teams.SanMiguel)
            id = 3;
        else if (team == Teams.TalkNText)
            id = 6;

        return GetCourtFloorItem (id);
    }

    public BallSurfaceItem GetBallSurfaceItem (int id) {
		for (int i = 0, iMax = balls.Count; i < iMax; i++) {
			if (balls[i].id == id) {
				return balls[i];
			}
		}
		return null;
	}

	public CourtFloorItem GetCourtFloorItem (int id) {
		for (int i = 0, iMax = courts.Count; i < iMax; i++) {
			if (courts[i].id == id) {
				return courts[i];
			}
		}
		return null;
	}

	public ShoeItem GetShoeItem (int id) {
		for (int i = 0, iMax = shoes.Count; i < iMax; i++) {
			if (shoes[i].id == id) {
				return shoes[i];
			}
		}
		return null;	
	}

	public CapeItem GetCapeItem (int id) {
		for (int i = 0, iMax = capes.Count; i < iMax; i++) {
			if (capes[i].id == id) {
				return capes[i];
			}
		}
		return null;
	}
	
	public SpecialItem GetCoinItem (int id) {
		for (int i = 0, iMax = coins.Count; i < iMax; i++) {
			if (coins[i].id == id) {
				return coins[i];
			}
		}
		return null;
	}
	
	public SpecialItem GetGemItem (int id) {
		for (int i = 0, iMax = gems.Count; i < iMax; i++) {
			if (gems[i].id == id) {
				return gems[i];
			}
		}
		return null;
	}

	public MovesItem GetMovesItem (int id) {
		for (int i = 0, iMax = moves.Count; i < iMax; i++) {
			if (moves[i].id == id) {
				return moves[i];
			}
		}
		return null;
	}

	public SpecialItem GetGemItemViaCode (string code) {
		for (int i = 0, iMax = gems.Count; i < iMax; i++) {
			if (gems[i].code == code) {
				return gems[i];
			}
		}
		return null;
	}

	public List<string> GetIAPConsumables () {
		return GetCashItems (ItemType.Unlimited);
	}

	public List<string> GetIAPNonConsumables () {
		return GetCashItems (ItemType.Unlockable);
	}

	/// <summary>
	/// Collects the codes of cash-paid gems of the given type. Only the gems list is scanned.
	/// Consumables use Unlimited and non-consumables use Unlockable.
	/// </summary>
	public List<string> GetCashItems (ItemType itemType) {
		List<string> cashItems = new List<string>();

		for (int i = 0, iMax = gems.Count; i < iMax; i++) {
			if (gems[i].paymentType == PaymentType.Cash && gems[i].type == itemType) {
				cashItems.Add(gems[i].code);
			}
		}
		return cashItems;
	}

	/// <summary>
	/// Uses an as cast, so elements that are not Items become null entries rather than being
	/// dropped. A null list gives an empty result.
	/// </summary>
	public List<Item> GenericItemList <T> (List<T> list) {
		List<Item> items = new List<Item>();
		if (list != null) {
			for(int i = 0, iMax = list.Count; i < iMax; i++) {
				items.Add(list[i] as Item);
			}
		}
		return items;
	}

	/// <summary>
	/// Cash items are marked unlocked regardless of the list; other items unlock when their code
	/// appears in unlocks. Nothing here sets isUnlocked back to false, so flags from earlier calls
	/// remain.
	/// </summary>
	public void UpdateUnlockedItems (List<Item> items, List<string> unlocks) {
		for (int i = 0, iMax = items.Count; i < iMax; i++) {
			if (items[i].paymentType == PaymentType.Cash) {
				items[i].isUnlocked = true;
			} else {
				for (int j = 0, jMax = unlocks.Count; j < jMax; j++) {
					if (unlocks[j] == items[i].code) {
						items[i].isUnlocked = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same rule as the code-based overload, but matching on the numeric id.
	/// </summary>
	public void UpdateUnlockedItems (List<Item> items, List<int> unlocks) {
		for (int i = 0, iMax = items.Count; i < iMax; i++) {
			if (items[i].paymentType == PaymentType.Cash) {
				items[i].isUnlocked = true;
			} else {
				for (int j = 0, jMax = unlocks.Count; j < jMax; j++) {
					if (unlocks[j] == items[i].id) {
						items[i].isUnlocked = true;
					}
				}
			}
		}
	}
}

[Serializable]
public class ItemCategory
{
	public string name;
	public string description;
	public RuntimeAsset image;
}

[Serializable]
public class BallSurfaceItem : Item {
	public RuntimeAsset prefab;
	public RuntimeAsset explosionParticle;
	public RuntimeAsset ringParticle;
	public RuntimeAsset boardParticle;
	public override bool IsValid () {
		return prefab.asset != null;
	}
}

[Serializable]
public class CourtFloorItem : Item {
	public RuntimeAsset mainTexture;
	public override bool IsValid () {
		return mainTexture.asset != null;
	}
}

[Serializable]
public class ShoeItem : Item {
	public RuntimeAsset mainTexture;

	public override bool IsValid () {
		return mainTexture.asset != null;
	}
}

[Serializable]
public class CapeItem : Item {
	public RuntimeAsset prefab;
	public Vector3 rotatedOffset;

	public override bool IsValid () {
		return prefab.asset != null;
	}
}

[Serializable]
public class MovesItem : Item {
	public MoveCategory moveCategory;
	public int moveId;

	public override bool IsValid () {
		return true;
	}
}

[Serializable]
public class SpecialItem : Item {
	public int coins;
	public int gems;
	public List<UnlockCode> unlockCodes = new List<UnlockCode>();

	public override bool IsValid () {
		// Valid if the item grants coins, gems or at least one unlock code. Zero coins, zero gems
		// and an empty list make it invalid.
		if (coins > 0 || gems > 0 || unlockCodes.Count > 0) {
			return true;
		}
		return false;
	}
}

[Serializable]
public class Item {
	public int id;
	public string code;
	public RuntimeAsset image;
	public string name;
	public string description;
	public PaymentType paymentType;
	public float price;
	public ItemType type;
	/// <summary>
	/// These two flags are not saved with the asset, so they start as false whenever it loads.
	/// </summary>
	[NonSerialized]
	public bool isEditorExpand;
	[NonSerialized]
	public bool isUnlocked;

	public bool isEnabled = true;
	public string gifFilename;

	/// <summary>
	/// The base returns false, so only subclasses that override this method can count as valid.
	/// </summary>
	public virtual bool IsValid () {
		return false;
	}
}

/// <summary>
/// This is a struct, so the getter caches into whatever storage it is called on. A copied value
/// keeps its own cache and loads again separately.
/// </summary>
[Serializable]
public struct RuntimeAsset {
	[NonSerialized]
	public UnityEngine.Object cachedAsset;
	public string locationPath;

	public UnityEngine.Object asset {
		get {
			// Nothing is loaded for a null or empty path. A failed load leaves the cache null, so
			// the next read tries again.
			if (cachedAsset == null && !string.IsNullOrEmpty(locationPath)) {
				cachedAsset = Resources.Load(locationPath);
			}
			return cachedAsset;
		}
		set {
			cachedAsset = value;
		}
	}

	/// <summary>
	/// If the cache already holds a non-Sprite object, for example one set through asset, the as
	/// cast returns null without reloading.
	/// </summary>
	public Sprite LoadAsSprite () {
		if (cachedAsset == null && !string.IsNullOrEmpty(locationPath)) {
			cachedAsset = Resources.Load<Sprite>(locationPath);
		}
		return cachedAsset as Sprite;
	}

	/// <summary>
	/// Only drops the reference and does not unload the asset.
	/// </summary>
	public void ClearCache () {
		cachedAsset = null;
	}
}
