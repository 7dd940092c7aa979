// The replay-recording choices of the settings screen.
public static class EveryplayRecorder
{
    public static bool isReplayEnabled;
    public static bool isFullCoverage;
    public static bool isFaceCamEnabled;
}
