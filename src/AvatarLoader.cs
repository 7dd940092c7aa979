using UnityEngine;

/// <summary>
/// One player avatar: shows the player's front head and keeps what it shows.
/// </summary>
public class AvatarLoader : MonoBehaviour
{
    [System.Serializable]
    public class AvatarParts
    {
        public GameObject[] parts;

        /// <summary>
        /// Puts every part on the layer, so only the camera that draws that layer shows it.
        /// </summary>
        public void SetLayer(int layer)
        {
            for (int i = 0; i < parts.Length; i++)
                parts[i].layer = layer;
        }
    }

    public FaceSwapper faceSwapper;
    public AvatarParts avatarParts;
    public PlayerInfo playerInfo;

    public void Load(PlayerInfo info)
    {
        playerInfo = info;
        faceSwapper.InitializeFrontHeadOnly(info.player);
    }
}
