/*
 * Holds a head sprite and its placement offsets; HeadSprite returns an assigned sprite if there is
 * one, otherwise one loaded from HeadLocation.
 */
using System;
using UnityEngine;

[Serializable]
public class Head
{
    public int backFaceIndex = 0;
    private Sprite _headSprite;
    public string HeadLocation;
    public Vector3 offset;
    public Vector3 offsetReversed;

    public Sprite HeadSprite {
        get {
            if (_headSprite == null) {
                // The loaded sprite is not stored, so each such read calls Resources.Load again.
                return HeadSprite2;
            }
            return _headSprite;
        }
        set {
            _headSprite = value;
        }
    }

    public Sprite HeadSprite2 {
        get {
            // An empty path returns null without attempting a load.
            if (HeadLocation == string.Empty) {
                return null;
            }
            return Resources.Load(HeadLocation, typeof(Sprite)) as Sprite;
        }
        set { }
    }
}
