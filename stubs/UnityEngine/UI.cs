// Stands in for Unity's uGUI (UnityEngine.UI, EventSystems) and canvas parts: plain state, no layout or drawing.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}

	public sealed class CanvasRenderer : Component
	{
		// Drawing order under the root: depth-first index among active CanvasRenderers, -1 when not drawn.
		public int absoluteDepth
		{
			get
			{
				if (!gameObject.activeInHierarchy) return -1;
				return Array.IndexOf(transform.root.gameObject.GetComponentsInChildren<CanvasRenderer>(), this);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public enum OriginVertical { Bottom, Top }

		float fill = 1f;
		public Sprite sprite { get; set; }
		public Type type { get; set; }
		public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
		public int fillOrigin { get; set; }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		float current, max = 1f;
		/// <summary>
		/// The minimum is fixed at 0 here; Unity's Slider also has minValue and can round values to
		/// whole numbers.
		/// </summary>
		public float maxValue { get { return max; } set { max = value; this.value = current; } }
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp(value, 0f, max);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		public bool horizontal { get; set; } = true;
		public bool inertia { get; set; } = true;
		/// <summary>
		/// A plain field here: setting it moves no content and fires no event, unlike Unity's
		/// ScrollRect.
		/// </summary>
		public float horizontalNormalizedPosition { get; set; }
		public void StopMovement() { }
	}
}
