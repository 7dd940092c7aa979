/*
 * Drives a free-coin offers popup: each offer entry either pays a goal reward through UserModel or
 * opens a store or social page, and CheckContents removes entries whose goals are already
 * unlocked. CheckContents runs at Start, when the popup is shown, after either social tap and on
 * every focus change, so an app installed from its store page is rewarded when the player returns.
 * Once all six goals are unlocked, a no-offers entry appears and hasOffer stops the free-coin
 * button's wobble, which otherwise loops through DOTween completion callbacks and a rest
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class FreePopupController : MonoBehaviour {

    /// <summary>
    /// Offer entries; CheckContents destroys each one once its goal is unlocked, and Unity then
    /// treats the reference as null.
    /// </summary>
    public GameObject kalyeCrush;
    public GameObject juanSlashMan;
    public GameObject mustGoUp;
    public GameObject hararun;
    public GameObject facebook;
    public GameObject twitter;
    public GameObject noOffers;
    public GameObject holder;
    public GameObject closeButton;
    public UIGrid grid;
    public GameObject blackFade;
    public GameObject BlackBG;
    public Transform freeCoinButton;
    /// <summary>
    /// Counts wobble swings; TurnLeft and TurnRight both increment it, and it is not reset when
    /// CheckContents restarts the wobble, so a restart partway through a cycle ends that cycle
    /// sooner.
    /// </summary>
    private int counter;
    public int maxCounter = 6;
    /// <summary>
    /// Cleared only when all six goals are unlocked; the wobble then stops at its next step and
    /// never restarts.
    /// </summary>
    public bool hasOffer = true;

	// Use this for initialization
	void Start () 
    {
      // Runs the reward check, entry pruning and the first wobble as soon as the popup object
      // starts.
      CheckContents(true);
    }

    public void ShowFreePopUp()
    {
        
        BlackBG.SetActive(true);
        holder.SetActive(true);
        closeButton.SetActive(true);
        blackFade.SetActive(true);
        // Rechecks on each show, so entries unlocked elsewhere are already gone.
        CheckContents(true);

    }

    public void HideFreePopUp()
    {
        BlackBG.SetActive(false);
        holder.SetActive(false);
        closeButton.SetActive(false);
        blackFade.SetActive(false);
    }

    public void OnClickMustGoUp()
    {
        // An installed app pays its reward on tap; otherwise the store page opens, and the reward
        // arrives later through CheckContents when focus returns.
        if (IsAppInstalled("com.renrivik.mustgoup"))
        {
            UserModel.instance.RewardGoalViaCode("MustGoUpInstalled");
        }
        else
        {
            string url = "https://play.google.com/store/apps/details?id=com.renrivik.mustgoup&hl=en";
            Application.OpenURL(url);
        }
    }

    public void OnClickKalyeCrush()
    {
        if (IsAppInstalled("com.renrivik.kalyecrush"))
        {
            UserModel.instance.RewardGoalViaCode("KalyeCrushInstalled");
        }
        else
        {
            string url = "https://play.google.com/store/apps/details?id=com.renrivik.kalyecrush";
            Application.OpenURL(url);
        }
    }

    public void OnClickJuanSlashMan()
    {
        if (IsAppInstalled("com.ranidagames.juanslashman"))
        {
            UserModel.instance.RewardGoalViaCode("JuanSlasManInstalled");
        }
        else
        {
            string url = "https://play.google.com/store/apps/details?id=com.ranidagames.juanslashman" ;
            Application.OpenURL(url);
        }
    }

    public void OnClickHarurun()
    {
        if (IsAppInstalled("com.renrivik.tsipbato"))
        {
            UserModel.instance.RewardGoalViaCode("TsipBatoInstalled");
        }
        else
        {
            string url = "https://play.google.com/store/apps/details?id=com.renrivik.tsipbato&hl=en";
            Application.OpenURL(url);
        }
    }

    public void OnClickFacebookShare()
    {
        // The goal is rewarded directly on tap, and CheckContents then removes the entry.
        UserModel.instance.RewardGoalViaCode("FacebookShared");
        CheckContents(true);
    }

    public void OnClickTwitterFollow()
    {
        // The reward is granted before the page opens, so it does not depend on the user
        // following.
        UserModel.instance.RewardGoalViaCode("TwitterFollowed");
        string url = "https://twitter.com/examplegame";
        Application.OpenURL(url);
        CheckContents(true);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // On losing focus, only the grid reposition and the wobble restart run; on regaining it,
        // the install checks and pruning run too.
        CheckContents(focusStatus);
    }

    void CheckContents(bool focusStatus)
    {
        if (focusStatus)
        {
            // Install checks run only on Android, because IsAppInstalled goes through Android Java
            // classes. Each installed app's goal is requested again on every check.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (IsAppInstalled("com.renrivik.kalyecrush"))
                {
                    UserModel.instance.RewardGoalViaCode("KalyeCrushInstalled");
                }

                if (IsAppInstalled("com.renrivik.tsipbato"))
                {
                    UserModel.instance.RewardGoalViaCode("TsipBatoInstalled");
                }

                if (IsAppInstalled("com.ranidagames.juanslashman"))
                {
                    UserModel.instance.RewardGoalViaCode("JuanSlasManInstalled");
                }

                if (IsAppInstalled("com.renrivik.mustgoup"))
                {
                    UserModel.instance.RewardGoalViaCode("MustGoUpInstalled");
                }
            }

            // Each unlocked goal removes its entry, whether it was unlocked here or earlier.
            if (UserModel.instance.unlockedGoals.IsUnlocked("FacebookShared"))
            {
                Destroy(facebook);
            }

            if (UserModel.instance.unlockedGoals.IsUnlocked("TwitterFollowed"))
            {
                Destroy(twitter);
            }

            if (UserModel.instance.unlockedGoals.IsUnlocked("KalyeCrushInstalled"))
            {
                Destroy(kalyeCrush);
            }

            if (UserModel.instance.unlockedGoals.IsUnlocked("TsipBatoInstalled"))
            {
                Destroy(hararun);
            }

            if (UserModel.instance.unlockedGoals.IsUnlocked("JuanSlasManInstalled"))
            {
                Destroy(juanSlashMan);
            }

            if (UserModel.instance.unlockedGoals.IsUnlocked("MustGoUpInstalled"))
            {
                Destroy(mustGoUp);
            }

            // Only when all six goals are unlocked does the no-offers entry appear and the wobble
            // stop.
            if (UserModel.instance.unlockedGoals.IsUnlocked("FacebookShared") &&
                UserModel.instance.unlockedGoals.IsUnlocked("TwitterFollowed") &&
                UserModel.instance.unlockedGoals.IsUnlocked("KalyeCrushInstalled") &&
                UserModel.instance.unlockedGoals.IsUnlocked("JuanSlasManInstalled") &&
                UserModel.instance.unlockedGoals.IsUnlocked("MustGoUpInstalled") &&
                UserModel.instance.unlockedGoals.IsUnlocked("TsipBatoInstalled"))
            {
                noOffers.gameObject.SetActive(true);
                hasOffer = false;
                
            }
        }
        grid.Reposition();
        // KillAll stops every DOTween tween in the game, not only this button's, and a pending
        // ResetDelay is stopped too, so only one wobble runs after the restart.
        DOTween.KillAll(false);
        StopAllCoroutines();
        // Starts a new wobble cycle, or returns at once if there are no offers left.
        TurnLeft();
    }


    public bool IsAppInstalled(string bundleID)
    {
		// Asks Android's package manager for the app's launch intent; a null intent or a thrown
		// call both count as not installed.
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		Debug.Log(" ********LaunchOtherApp ");
		AndroidJavaObject launchIntent = null;
		//if the app is installed, no errors. Else, doesn't get past next line
		try
		{
		    launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleID); 
		}
		catch (System.Exception ex)
		{
		   Debug.Log("exception" + ex.Message);
		}

		if( launchIntent == null)
		return false;
		else            
		return true;
    }

    void TurnLeft()
    {

        if (!hasOffer)
        {
            return;
        }
        // With maxCounter 6 from zero, the swings run left (1), right (2), left (3), right (4),
        // left (5), right (6), left (7). TurnRight then sees 7 is not below 6 and rests the
        // button.
        counter++;
        

        freeCoinButton.DOLocalRotate(new Vector3(0, 0, 16), 0.2f).OnComplete(TurnRight).SetEase(Ease.Linear);
    }

    void TurnRight()
    {
        if (!hasOffer)
        {
            return;
        }

        // Each right swing chains back to TurnLeft while the count is below maxCounter.
        if (counter < maxCounter)
        {
            counter++;
            freeCoinButton.DOLocalRotate(new Vector3(0, 0, -16), 0.2f).OnComplete(TurnLeft).SetEase(Ease.Linear);
        }
        else
        {
            // Resets the count, rotates the button back to 0 degrees, and waits 6.5 seconds in
            // ResetDelay before the next cycle.
            counter = 0;
            freeCoinButton.DOLocalRotate(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.Linear);
            StartCoroutine(ResetDelay());
        }
        
    }

    IEnumerator ResetDelay()
    {
        yield return new WaitForSeconds(6.5f);
        TurnLeft();
    }


}
