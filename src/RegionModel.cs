/*
 * Per-region settings: game name, logo, icon and background paths, package and install names, and
 * keystore fields.
 */
using System;
using UnityEngine;

[Serializable]
public class RegionModel
{
    public RegionType type;
    public string gameName;
    public string logoLocation;
    public Sprite logo;
    public string courtLogoLocation;
    public string loadingLogoLocation;
    public string packageName;
    public string iconLocation;
    public string installName;
    public string keyStorefileName;
    public string keyStorePass;
    public string keyStoreAlias;
    public string keyStoreAliasPass;
    public string tutorialPanelBG;
}
