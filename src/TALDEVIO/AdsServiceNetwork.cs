namespace TALDEVIO
{
    // The ad networks that have units in the settings.
    public enum AdsServiceNetwork
    {
        AdMob
    }
}
