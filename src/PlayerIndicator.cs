using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The on-court marker under a player: the ring showing the user's player and the shot-accuracy
/// meter filled while he shoots.
/// </summary>
public class PlayerIndicator : MonoBehaviour
{
	public GameObject userIndicator;
	public Image accuracyIndicator;

	public void ShowUserIndicator(bool isShown)
	{
		userIndicator.SetActive(isShown);
	}

	/// <summary>
	/// 0 hides the meter.
	/// </summary>
	public void UpdateShootAccuracyIndicator(float accuracy)
	{
		accuracyIndicator.fillAmount = accuracy;
		accuracyIndicator.gameObject.SetActive(accuracy > 0f);
	}
}
