/*
 * Contract for player persistence: current team and slot selections, rating and terms flags stored
 * as ints, and per-slot player data that is saved from JSON, read, deleted, bought, or gathered
 * into a collection.
 */
using UnityEngine;

public interface IPlayerSaveData{
    
    Teams CurrentSelectedTeam { get; set; }
    int CurrentSelectedSlot { get; set; }
    int CurrentSlotEquipped { get; set; }
    int HadRatedGame { get; set; }
    int AgreedTermsAndCondition { get; set; }

    string PlayerSlotData { get; set; }

	void SavePlayerSlotData (int slotNumber, Boomlagoon.JSON.JSONObject playerObj);
    
    BasketPlayer GetPlayerData(int slotNumber);
    void DeletePlayerData(int slotNumber);

    bool IsSlotBought(int slotNumber);
    void BuySlot(int slotNumber);
    SlotItemCollection GetSlotItemCollection();
}
