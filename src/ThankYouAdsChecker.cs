/*
 * Static flag shared for the whole run, false until set.
 */
using UnityEngine;

public class ThankYouAdsChecker {
	public static bool hasWatchedAds = false;
}
