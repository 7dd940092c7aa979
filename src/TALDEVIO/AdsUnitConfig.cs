using System;

namespace TALDEVIO
{
    // One ad unit: the network's unit id for a placement and its kind.
    [Serializable]
    public class AdsUnitConfig
    {
        public AdsServiceNetwork network;
        public PlacementName placement;
        public UnitType unitType;
        public string unitId;
    }
}
