/*
 * Unlocks a named CloudOnce achievement only while the player is signed in.
 */
using UnityEngine;
using CloudOnce;

public class AchievementModel : MonoBehaviour 
{
	public AchievementModel()  
	{
	}
	
	public static void UnlockAchievement (string achievementName) 
	{
		if (Cloud.IsSignedIn) {
			Cloud.Achievements.UnlockAchievement (achievementName, null);
		}
			
	}
	
}
