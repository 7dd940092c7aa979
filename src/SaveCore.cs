/*
 * A public static IPlayerSaveData field points to a private implementation that gives each setting
 * its own PlayerPrefs key. Integers go through GetInt and SetInt, which read 0 for a missing key
 * and save at once. Slot players are written as JSON text under "PlayerSlot" plus the slot number
 * and read back through Newtonsoft as BasketPlayer.
 */
using Boomlagoon.JSON;
using Newtonsoft.Json;
using UnityEngine;

// Holds the player's save data (IPlayerSaveData), kept in PlayerPrefs across runs.
public static class SaveCore
{
    public static IPlayerSaveData PlayerSaveData = new PrefsPlayerSaveData();

    class PrefsPlayerSaveData : IPlayerSaveData
    {
        /// <summary>
        /// A missing key reads as 0, so an unset team is whatever Teams value 0 is.
        /// </summary>
        public Teams CurrentSelectedTeam { get { return (Teams)GetInt("CurrentSelectedTeam"); } set { SetInt("CurrentSelectedTeam", (int)value); } }
        public int CurrentSelectedSlot { get { return GetInt("CurrentSelectedSlot"); } set { SetInt("CurrentSelectedSlot", value); } }
        public int CurrentSlotEquipped { get { return GetInt("CurrentSlotEquipped"); } set { SetInt("CurrentSlotEquipped", value); } }
        public int HadRatedGame { get { return GetInt("HadRatedGame"); } set { SetInt("HadRatedGame", value); } }
        public int AgreedTermsAndCondition { get { return GetInt("AgreedTermsAndCondition"); } set { SetInt("AgreedTermsAndCondition", value); } }

        public string PlayerSlotData
        {
            get { return PlayerPrefs.GetString("PlayerSlotData", ""); }
            set { PlayerPrefs.SetString("PlayerSlotData", value); PlayerPrefs.Save(); }
        }

        public void SavePlayerSlotData(int slotNumber, JSONObject playerObj)
        {
            PlayerPrefs.SetString("PlayerSlot" + slotNumber, playerObj.ToString());
            PlayerPrefs.Save();
        }

        public BasketPlayer GetPlayerData(int slotNumber)
        {
            string data = PlayerPrefs.GetString("PlayerSlot" + slotNumber, "");
            // An empty string means no player, both for a key never written and after
            // DeletePlayerData. Either case returns null instead of attempting to deserialize.
            return data == "" ? null : JsonConvert.DeserializeObject<BasketPlayer>(data);
        }

        public void DeletePlayerData(int slotNumber)
        {
            // The key is overwritten with an empty string rather than removed, and GetPlayerData
            // reads that as an empty slot.
            PlayerPrefs.SetString("PlayerSlot" + slotNumber, "");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A slot counts as bought only when its flag is exactly 1. A missing key reads 0, which is
        /// not bought.
        /// </summary>
        public bool IsSlotBought(int slotNumber) { return GetInt("SlotBought" + slotNumber) == 1; }

        public void BuySlot(int slotNumber) { SetInt("SlotBought" + slotNumber, 1); }

        /// <summary>
        /// Returns a new instance on every call. Nothing is read from PlayerPrefs.
        /// </summary>
        public SlotItemCollection GetSlotItemCollection() { return new SlotItemCollection(); }

        static int GetInt(string key) { return PlayerPrefs.GetInt(key, 0); }

        /// <summary>
        /// Every integer setter saves immediately, so no separate flush is needed.
        /// </summary>
        static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }
    }
}
