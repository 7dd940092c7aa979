using UnityEngine;

namespace TALDEVIO
{
    // The game's settings holder; Config is read from Resources "GM/GMConfig".
    public class GM
    {
        private static GM _instance;

        public GMConfig Config;

        public static GM Instance
        {
            get
            {
                if (_instance == null) _instance = new GM { Config = Resources.Load<GMConfig>("GM/GMConfig") };
                return _instance;
            }
        }
    }
}
