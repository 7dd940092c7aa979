/*
 * Keeps ad definitions in a ScriptableObject asset: a master list of AdModel entries keyed by
 * string id, plus placement lists for court side, ring side, middle and top stadium and a court
 * texture path. Both lookups scan the master list and compare ids exactly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AdsConfig : ScriptableObject
{
	public List<AdModel> adCollection;
	public string courtMainTex;
	public List<AdModel> courtSide;
	public List<AdModel> ringSide;
	public List<AdModel> middleStadium;
	public List<AdModel> TopStadium;

	public bool IsIDUnique (string id){
		for (int i = 0; i < adCollection.Count; i++) {
			AdModel ad = adCollection[i];
			if (ad.id == id) {
				return false;
			}
		}
		return true;
	}

	public void AddNewAd (AdModel model){
		adCollection.Add (model);
	}

	public void UpdateAd (int index, AdModel model) {
		adCollection [index] = model;
	}

	/// <summary>
	/// Returns the first matching position, or -1 if absent, so with duplicate ids the earlier
	/// entry wins.
	/// </summary>
	public int GetIndexOfAdID (string id) {
		for (int i = 0; i < adCollection.Count; i++) {
			if (adCollection[i].id == id) {
				return i;
			}
		}
		return -1;
	}
}

[Serializable]
public class AdModel
{
	public string id;
	public float duration;
	public AdDisplayType type;
	public List<string> spriteLocation;
}
