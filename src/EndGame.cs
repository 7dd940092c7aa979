/*
 * Shows end-of-quarter or winner content by activating its object and firing the panel's Show
 * trigger and this object's startShow trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGame : MonoBehaviour
{
    public GameObject endQuarter;
    public GameObject winner;
    public Animator panel;
    public Image logo;

    public void ShowEndQuarter()
    {
        endQuarter.SetActive(true);
        panel.SetTrigger("Show");
        GetComponent<Animator>().SetTrigger("startShow");
    }

    public void ShowWinner(string logoLocation)
    {
        // The logo is loaded from its Resources path each time a winner is shown.
        logo.sprite = Resources.Load<Sprite>(logoLocation);
        winner.SetActive(true);
        panel.SetTrigger("Show");
        GetComponent<Animator>().SetTrigger("startShow");
    }
}
