/*
 * Counts running processes by name in a shared static table and shows a spinning indicator while
 * any remain. Begin and Finish are paired per name. Each indicator's Update polls the static
 * isLoading flag to show or hide itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingIndicator : MonoBehaviour {
	public Image indicatorImage;
	public Text loadingText;

	private static Dictionary<string, int> _processingMessages;

	public static bool isLoading;

	public static void Begin (string processName = " ") {
		if ( processingMessages.ContainsKey(processName) ) {
			processingMessages[processName]++;
		} else {
			processingMessages.Add(processName, 1);
		}
		isLoading = true;
	}

	/// <summary>
	/// Example: calling Begin("a") twice gives a count of 2. One Finish leaves 1 and loading
	/// continues, and the second Finish removes the key. Finishing an unknown name changes no
	/// count.
	/// </summary>
	public static void Finish (string processName = " ") {
		if ( processingMessages.ContainsKey(processName) ) {
			if (processingMessages[processName] > 1) {
				processingMessages[processName]--;
			} else {
				processingMessages.Remove(processName);
			}
		}

		if ( processingMessages.Count <= 0 ) {
			isLoading = false;
		}
	}

	public static Dictionary<string, int> processingMessages {
		get {
			if (_processingMessages == null) {
				_processingMessages = new Dictionary<string, int>();
			}
			return _processingMessages;
		}
	}

	public void Show () {
		string msg = string.Empty;
		// The text lists every pending name, each followed by a comma.
		foreach(string key in processingMessages.Keys) {
			msg += key + ", ";
		}
		if (loadingText != null) loadingText.text = msg;
		indicatorImage.gameObject.SetActive(true);
	}

	public void Hide () {
		if (loadingText != null) loadingText.text = string.Empty;
		indicatorImage.gameObject.SetActive(false);
	}

	private void Update () {
		if (isLoading) {
			if (!indicatorImage.gameObject.activeInHierarchy) {
				Show();
			}
			indicatorImage.transform.Rotate( Vector3.back * Time.deltaTime * 1000f);
		} else {
			if (indicatorImage.gameObject.activeInHierarchy) {
				Hide();
			}
		}
	}
}
