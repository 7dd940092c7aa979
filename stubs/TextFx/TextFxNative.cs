// Stands in for TextFx's TextFxNative: keeps the text it is given.
using UnityEngine;

namespace TextFx
{
	public class TextFxNative : MonoBehaviour
	{
		public string text;

		public void SetText(string newText) { text = newText; }
	}
}
