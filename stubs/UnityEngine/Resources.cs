// Stands in for Unity's Resources, TextAsset and ScriptableObject: data from <base>/Resources/<path>.json, blank placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public class ScriptableObject : Object { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, List<Object>> cache = new Dictionary<string, List<Object>>();

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path) => Load(path, typeof(Object));

		/// <summary>
		/// TextAsset and ScriptableObject types read &lt;base&gt;/Resources/&lt;path&gt;.json (a missing file gives null); an untyped
		/// load of a JSON file gives the ScriptableObject class its "$type" names, else a TextAsset. Other types are art:
		/// a blank placeholder named after the path. One asset per path and type, as Unity keeps it.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			if (!cache.TryGetValue(path, out List<Object> loaded)) cache[path] = loaded = new List<Object>();
			foreach (Object o in loaded) if (type.IsInstanceOfType(o)) return o;

			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			bool data = type == typeof(Object) || type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type);
			Object asset;
			if (data && File.Exists(file))
			{
				string json = File.ReadAllText(file);
				if (type == typeof(Object))
				{
					string named = JObject.Parse(json).Value<string>("$type");
					if (named != null) type = FindType(named);
				}
				if (typeof(ScriptableObject).IsAssignableFrom(type))
				{
					JObject obj = JObject.Parse(json);
					obj.Remove("$type");
					asset = (Object)Cloner.New(type);
					Serializer.Populate(obj.CreateReader(), asset);
				}
				else asset = new TextAsset { text = json };
			}
			else if (data && type != typeof(Object)) return null;
			else if (type == typeof(GameObject))
			{
				var go = new GameObject(Path.GetFileName(path), true);
				go.Attach(new Transform());
				asset = go;
			}
			else asset = (Object)Cloner.New(type);
			asset.name = Path.GetFileName(path);
			loaded.Add(asset);
			return asset;
		}

		// The next Load of the path reads the file afresh; references already held keep working.
		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (List<Object> loaded in cache.Values) loaded.Remove(assetToUnload);
		}

		static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if (t != null) return t;
			}
			throw new InvalidOperationException("Resources: no type named " + name);
		}

		// Fields as Unity serializes them: public or [SerializeField], not [NonSerialized]; asset references are written as paths.
		static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
		{
			ContractResolver = new FieldResolver(),
			Converters = { new AssetPathConverter() },
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		});

		class FieldResolver : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				if (type.Namespace != null && type.Namespace.StartsWith("System")) return base.CreateProperties(type, memberSerialization);
				var props = new List<JsonProperty>();
				for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
						JsonProperty p = CreateProperty(f, memberSerialization);
						p.Readable = p.Writable = true;
						props.Add(p);
					}
				return props;
			}
		}

		class AssetPathConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);
			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				if (reader.TokenType == JsonToken.String) return Load((string)reader.Value, objectType);
				reader.Skip();
				return null;
			}
			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { writer.WriteValue(((Object)value).name); }
		}
	}
}
