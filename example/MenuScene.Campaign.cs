using UnityEngine;

// The campaign panels inside "ScreenTest".
public static partial class MenuScene
{
	static QUAVITIACampaignController BuildCampaign(Transform root)
	{
		return null;
	}
}
