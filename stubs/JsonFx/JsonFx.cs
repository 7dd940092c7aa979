// Stands in for Pathfinding.Serialization.JsonFx: reading and writing handed on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace Pathfinding.Serialization.JsonFx
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
	}

	public static class JsonWriter
	{
		public static string Serialize(object value) { return JsonConvert.SerializeObject(value); }
	}
}
