/*
 * Tracks which tour areas the user has unlocked and decides where guide arrows appear. Unlocked
 * areas are stored in UserModel.instance.unlockedTours under the area enum's name. An arrow spawns
 * for a spot only when all its required areas are unlocked, the user has bought nothing and the
 * spot's own area is still locked. Unlocking a spot runs its onComplete, records the area and
 * raises OnTourUnlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class TourManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for OnTourUnlocked; the public event only forwards add and remove to it, and
    /// UnlockTour(TourSpot) is what raises it.
    /// </summary>
    static event Action onTourUnlocked;

    public static event Action OnTourUnlocked
    {
        add
        {
            onTourUnlocked += value;
        }

        remove
        {
            onTourUnlocked -= value;
        }
    }

    public static void UnlockTour(TourSpot tourSpot)
    {
        // The spot's onComplete runs first, then the area is recorded, then subscribers are told;
        // the area name returned by Unlock is not used.
        tourSpot.Unlock();
        UnlockTour(tourSpot.area);
        if (onTourUnlocked != null)
        {
            onTourUnlocked();
        }
    }

    public static void UnlockTour(TourArea area)
    {
        UserModel.instance.unlockedTours.Unlock(area.ToString());
    }

    public static bool IsTourUnlocked(TourArea area)
    {
        return UserModel.instance.unlockedTours.IsUnlocked(area.ToString());
    }

    public static void AddArrowSpawner(Button button, TourSpot tourSpot)
    {
        // TourSpot is a struct, so this flag is set on the local copy, which is then copied into
        // the new spawner; the caller's value is unchanged.
        tourSpot.isActive = true;
        var arrowSpawner = button.gameObject.AddComponent<ArrowSpawner>();
        arrowSpawner.tourSpot = tourSpot;
    }

    public static ArrowPopup SpawnArrow(ArrowSpawner spawner)
    {
        if ( CanSpawn(spawner.tourSpot) )
        {
            if (IsTourUnlocked(spawner.tourSpot.area) == false)
            {
                return ModalPanel.Instance().SpawnArrow(spawner);
            }
        }
        
        return null;
    }

    public static bool CanSpawn(TourSpot tourSpot)
    {
        var canSpawn = tourSpot.CanSpawn(UserModel.instance.unlockedTours);
        if (canSpawn)
        {
            // Any purchase stops every tour arrow from spawning.
            var canSpawnOnCondition = !UserModel.instance.HasPurchasedAnyItem();
            return canSpawnOnCondition;
        }
        return canSpawn;
    }
}

[Serializable]
public struct TourSpot
{
    public bool isActive;
    public TourArea area;
    public TourArea[] requiredAreas;
    public Action onComplete;
    public Vector3 arrowOffset;
    public float arrowRotation;

    /// <summary>
    /// Every required area must be unlocked; an empty requiredAreas array passes.
    /// </summary>
    public bool CanSpawn(UnlockableString unlockedTours)
    {
        //has some requirements
        for (int i = 0, l = requiredAreas.Length; i < l; i++)
        {
            if (!unlockedTours.IsUnlocked(requiredAreas[i].ToString()))
            {
                return false;
            }
        }
        
        return true;
    }

    public string Unlock()
    {
        if (onComplete != null)
        {
            onComplete();
        }

        return area.ToString();
    }
}
