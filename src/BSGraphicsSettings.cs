// The graphics quality chosen in the settings, 0 (lowest) to 1 (highest).
public static class BSGraphicsSettings
{
    public static float level = 1f;

    public static void AdjustLevel(float value)
    {
        level = value;
    }
}
