/*
 * Writes a player's first and last name and, in parentheses, their position code into a UI text.
 */
using System;
using UnityEngine;

using UnityEngine.UI;

[System.Serializable]
public class NamePlate
{
    public Text infoText;

    public void UpdateText(BasketPlayer player)
    {
        infoText.text = player.firstName + " " + player.lastName + " (" + player.positionCode + ")";
    }
}
