// Stands in for Unity's plain engine parts (animation, camera, particles, meshes, sprites, Android bridge, IMGUI, forms): they store what they are given and simulate nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

		public static int StringToHash(string name)
		{
			byte[] b = System.Text.Encoding.UTF8.GetBytes(name);
			return (int)Crc32.Compute(b, 0, b.Length);
		}
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { parameters[id] = value; }
		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { parameters[id] = value; }
		public void SetInteger(int id, int value) { parameters[id] = value; }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { parameters[id] = true; }
		public void ResetTrigger(int id) { parameters[id] = false; }
		public float GetFloat(string name) => GetFloat(StringToHash(name));
		public float GetFloat(int id) => parameters.TryGetValue(id, out object v) && v is float f ? f : 0f;
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get; set; }
	}

	// Legacy animation: clips have no frames here, so a played clip is over at once.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip { get; set; }
		public AnimationState this[string name] { get { if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState(); return s; } }
		public bool isPlaying => false;
		public bool Play() => clip != null;
		public bool Play(string animation) => states.ContainsKey(animation);
	}

	public class AnimationCurve
	{
		readonly List<float[]> keys = new List<float[]>(); // time, value, inTangent, outTangent

		public int AddKey(float time, float value)
		{
			int i = 0;
			while (i < keys.Count && keys[i][0] < time) i++;
			if (i < keys.Count && keys[i][0] == time) return -1;
			keys.Insert(i, new[] { time, value, 0f, 0f });
			SmoothTangents(i, 0f);
			return i;
		}

		// Both tangents become the mean of the slopes to the neighbouring keys (a new key gets this too).
		public void SmoothTangents(int index, float weight)
		{
			float[] k = keys[index];
			float a = index > 0 ? (k[1] - keys[index - 1][1]) / (k[0] - keys[index - 1][0]) : float.NaN;
			float b = index < keys.Count - 1 ? (keys[index + 1][1] - k[1]) / (keys[index + 1][0] - k[0]) : float.NaN;
			k[2] = k[3] = float.IsNaN(a) ? (float.IsNaN(b) ? 0f : b) : float.IsNaN(b) ? a : (a + b) * 0.5f;
		}

		public float Evaluate(float time)
		{
			if (keys.Count == 0) return 0f;
			if (time <= keys[0][0]) return keys[0][1];
			if (time >= keys[keys.Count - 1][0]) return keys[keys.Count - 1][1];
			int i = 1;
			while (keys[i][0] < time) i++;
			float[] p = keys[i - 1], q = keys[i];
			float dt = q[0] - p[0], s = (time - p[0]) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * p[1] + (s3 - 2f * s2 + s) * dt * p[3] + (-2f * s3 + 3f * s2) * q[1] + (s3 - s2) * dt * q[2];
		}
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Camera : Behaviour
	{
		// What a render leaves on screen: only the clear colour, since nothing is drawn.
		internal static Color screen = Color.black;

		public static Camera main
		{
			get
			{
				foreach (Object o in EngineLoop.LiveObjects(typeof(Camera)))
				{
					var c = (Camera)o;
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public void Render() { if (clearFlags == CameraClearFlags.SolidColor) screen = backgroundColor; }
	}

	public class Collision { }

	public class ParticleSystem : Component
	{
		bool playing;
		public float emissionRate { get; set; } = 10f;
		public int maxParticles { get; set; } = 1000;
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public bool IsAlive() => playing;
	}

	public class Material : Object { }

	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite { get; set; }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		// Unity's built-in layers, then the project's own names in the free slots 8..31 as they are asked for.
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
			if (names.Count == 32) return -1;
			names.Add(layerName);
			return names.Count - 1;
		}
	}

	public static class GUILayout
	{
		// Host/test: the label of the button the player presses; the next Button drawn with it answers true once.
		public static string pressed;
		public static bool Button(string text) { if (text != pressed) return false; pressed = null; return true; }
		public static void Label(string text) { }
	}

	// No Java runtime here: every call answers null or default.
	public class AndroidJavaObject : System.IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Dispose() { }
		public T Call<T>(string methodName, params object[] args) => default(T);
		public void CallStatic(string methodName, params object[] args) { }
		// A Java object field answers a plain object (whose calls answer default), other fields default.
		public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class WWWForm
	{
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { }
	}
}
