/*
 * Asset holding a list of region models and an integer named currentRegion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RegionConfig : ScriptableObject
{
    public int currentRegion;
    public List<RegionModel> list;
}
