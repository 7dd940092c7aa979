/*
 * Serializable reward entry holding only a RuntimeAsset image reference.
 */
using System;
using UnityEngine;


[Serializable]
public class RewardModel
{
    public RuntimeAsset image;
}
