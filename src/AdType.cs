/*
 * Two enums: how an ad is displayed and where it is placed.
 */
using UnityEngine;

public enum AdDisplayType{
	single,
	sequence, 
	animated
}

public enum AdType {
	Court,
	CourtSide,
	RingSide,
	MiddleStadium,
	TopStadium
}
