// Stands in for Unity's UnityEngine.SocialPlatforms namespace, which src/ imports without using a member of it.
namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today, Week, AllTime }
}
