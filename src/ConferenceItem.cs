using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cup on the conference board: its reward, name, whether the trophy is won, and the
/// selection marker that ConferenceItemSelector.OnClick moves.
/// </summary>
public class ConferenceItem : MonoBehaviour
{
    public Text coinText;
    public Text gemText;
    public Text cupNameText;
    public GameObject trophy;
    public GameObject selected;

    public void Setup(int coins, int gems, string cupName, bool hasTrophy)
    {
        coinText.text = coins.ToString();
        gemText.text = gems.ToString();
        cupNameText.text = cupName;
        trophy.SetActive(hasTrophy);
    }
}
