// The region a build is branded for.
public enum RegionType
{
    Default
}
