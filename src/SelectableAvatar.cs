/*
 * A single roster entry that shows a player's model and name plate. Clicks raise onSelect only
 * while the entry is unlocked.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class SelectableAvatar : MonoBehaviour
{
    public NamePlate namePlate;
    public SelectableAvatarEvent onSelect;
    public GameObject border;
    public AvatarLoader avatarLoader;
    public SelectableAvatar teammateAvatar;
    public bool isLocked = false;
    public GameObject unlockButton;
    PlayerInfo playerInfo;

    /// <summary>
    /// Called before a reused avatar is loaded again.
    /// </summary>
    public void Initialize()
    {
        isLocked = false;
        unlockButton.gameObject.SetActive(false);
    }

    public void Load(PlayerInfo _playerInfo)
    {
        // A null player is ignored, so the previously loaded info and display stay in place.
        if (_playerInfo.player == null)
        {
            return;
        }

        playerInfo = _playerInfo;
        avatarLoader.Load(_playerInfo);
        namePlate.UpdateText(_playerInfo.player);
        unlockButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Locked avatars swallow the click. Otherwise onSelect fires, which AvatarSelection routes to
    /// OnAvatarSelected.
    /// </summary>
    public void OnClick()
    {
        if (isLocked)
        {
            return;
        }

        if (onSelect != null)
        {
            onSelect.Invoke(this);
        }
    }

    public void OnUnlockClick()
    {
        
    }

    public void Unlock()
    {
        
    }
}
