/*
 * Describes one electrified dunk option: the court areas it needs, its score bonus and its
 * momentum price, plus checks on a player's area and momentum.
 */
using UnityEngine;

public struct ElectrifiedDunk
{
	public PlayerArea[] requiredAreas;
	public int scoreModifier;
	public int momentumCost;
	public bool isActive;

	public ElectrifiedDunk Initialize(PlayerArea[] _requiredAreas, int scoreModifier, int momentumCost)
	{
		requiredAreas = _requiredAreas;
		this.scoreModifier = scoreModifier;
		this.momentumCost = momentumCost;
		isActive = true;

		// Because this is a struct, the filled copy is returned, so callers must keep the returned
		// value.
		return this;
	}

	public bool CanUse(PlayerArea playerArea, int currentMomentum)
	{
		return requiredAreas.Exist(playerArea) && CanAfford(currentMomentum);
	}

	public bool CanAfford(int currentMomentum)
	{
		return currentMomentum >= momentumCost;
	}
}
