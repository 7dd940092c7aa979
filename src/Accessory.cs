/*
 * Holds three serializable colors for an accessory and can produce an independent copy of them.
 */
using System;
using UnityEngine;

[Serializable]
public class Accessory
{
    public Color color1 = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    public Color color2 = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    public Color color3 = new Color(0.0f, 0.0f, 0.0f, 0.0f);

    /// <summary>
    /// Color is a struct, so the copy shares no color state with the original.
    /// </summary>
    public Accessory Duplicate()
    {
        Accessory acc = new Accessory();
        acc.color1 = color1;
        acc.color2 = color2;
        acc.color3 = color3;
        return acc;
    }
}
