// Stands in for Pathfinding.Serialization.JsonFx, which src/ imports without using a member of it.
namespace Pathfinding.Serialization.JsonFx
{
	public static class JsonReader { }
}
