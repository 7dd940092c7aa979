using UnityEngine;

namespace TALDEVIO
{
    // The game's service settings.
    public class GMConfig : ScriptableObject
    {
        public AdsSettings ads;
    }
}
