namespace TALDEVIO
{
    // Where in the game an ad is shown.
    public enum PlacementName
    {
        MainMenu
    }
}
