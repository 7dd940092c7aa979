/*
 * Holds one list entry's id, texts, image and item, and passes clicks to the callback set by its
 * owner.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ScrollableContentInfo : MonoBehaviour
{
    public string id;
    public Text title;
    public Text info;
    public Image image;
    public Action<ScrollableContentInfo> onClick;

    public Item item;

    public void Clear()
    {
        // Dropping the callback and item lets a pooled entry be reused without keeping the last
        // owner's references.
        onClick = null;
        item = null;
        image.sprite = null;
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }

}
