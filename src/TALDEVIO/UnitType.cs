namespace TALDEVIO
{
    // The kind of an ad unit.
    public enum UnitType
    {
        Interstitial
    }
}
