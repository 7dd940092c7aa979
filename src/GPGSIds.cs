/// <summary>
/// Groups achievement identifiers as string constants, one per achievement, so calling code refers
/// to each one by name instead of by literal.
/// </summary>
public static class GPGSIds {
	public const string achievement_win_vs_veteran = "YOUR_ACHIEVEMENT_ID_WIN_VS_VETERAN";
	public const string achievement_electrifying_dunk = "YOUR_ACHIEVEMENT_ID_ELECTRIFYING_DUNK";
	public const string achievement_win_vs_rookie = "YOUR_ACHIEVEMENT_ID_WIN_VS_ROOKIE";
	public const string achievement_win_vs_hardcore = "YOUR_ACHIEVEMENT_ID_WIN_VS_HARDCORE";
	public const string achievement_campaigning = "YOUR_ACHIEVEMENT_ID_CAMPAIGNING";
	public const string achievement_win_vs_legend = "YOUR_ACHIEVEMENT_ID_WIN_VS_LEGEND";
}
