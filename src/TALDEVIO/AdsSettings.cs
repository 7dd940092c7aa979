using System;
using System.Collections.Generic;

namespace TALDEVIO
{
    // The ad units of every ad network, one per placement.
    [Serializable]
    public class AdsSettings
    {
        public List<AdsUnitConfig> units;

        public AdsUnitConfig GetAdsUnitConfig(AdsServiceNetwork network, PlacementName placement)
        {
            return units.Find(u => u.network == network && u.placement == placement);
        }
    }
}
