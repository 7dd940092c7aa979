using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Small helpers the scene builders share: what the editor does when it lays out a scene.
public static class SceneKit
{
	public static GameObject Obj(string name, Transform parent, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (!active) go.SetActive(false);
		return go;
	}

	public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	public static Button Button(string name, Transform parent, UnityAction onClick)
	{
		var button = Add<Button>(name, parent);
		if (onClick != null) button.onClick.AddListener(onClick);
		Label("Text", button.transform, name);
		return button;
	}

	// Sets a private [SerializeField] field, as the inspector would.
	public static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}
}
