/*
 * Describes one team: its identifier, names, colors and Resources paths for jerseys, fonts and
 * logo. Jersey materials load from Resources on first read, or ahead of time through
 * CacheJerseyMaterials. UnloadCache releases them, so the next read loads them again. The
 * conference list is built on first read with every Conference value active, unless the setter
 * assigned one first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BasketballTeam
{
    public Teams TeamID;
    public string homeJerseyLocation;
    public string awayJerseyLocation;
    public string displayName;
    public string abbrevName;
    public Color homeFontColor;
    public Color awayFontColor;
    public Color homeNameColor;
    public Color awayNameColor;
    public string nameFontLocation;
    public string numberFontLocation;
    public string logoLocation;
    /// <summary>
    /// Starts null; the activeConference getter fills it on first read.
    /// </summary>
    private List<ActiveConference> _activeConference;

    /// <summary>
    /// NonSerialized keeps the loaded asset out of saved data; only the path in homeJerseyLocation
    /// is stored.
    /// </summary>
    [NonSerialized]
    private Material _homeJerseyMaterial;
    public Material homeJerseyMaterial
    {
        get
        {
            // Unity's null check is also true for a destroyed material, so a destroyed one is
            // loaded again.
            if (_homeJerseyMaterial == null)
            {
                _homeJerseyMaterial = Resources.Load<Material>(homeJerseyLocation);
            }
            return _homeJerseyMaterial;
        }
    }

    [NonSerialized]
    private Material _awayJerseyMaterial;
    public Material awayJerseyMaterial {
        get {
            if (_awayJerseyMaterial == null) {
                _awayJerseyMaterial = Resources.Load<Material>(awayJerseyLocation);
            }
            return _awayJerseyMaterial;
        }
    }
    public List<ActiveConference> activeConference {
        get {
            if (_activeConference == null) {
                _activeConference = new List<ActiveConference>();
                // One entry per enum value, in enum value order, all active; an enum with three
                // members gives three entries.
                foreach (Conference c in Enum.GetValues(typeof(Conference))) {
                    var conf = new ActiveConference();
                    conf.conference = c;
                    conf.isActive = true;
                    _activeConference.Add(conf);
                }
            }

            return _activeConference;
        }
        set {
            _activeConference = value;
        }
    }

    /// <summary>
    /// Reads through the property, so calling this first also builds the default list; returns null
    /// when no entry matches.
    /// </summary>
    public ActiveConference getConference (Conference conf) {
        

        for (int i = 0; i < activeConference.Count; i++) {
            var conference = activeConference[i];
            if (conference.conference == conf) {
                return conference;
            }
        }
        return null;
    }

    public void CacheJerseyMaterials() {
        if (_homeJerseyMaterial == null)
        {
            _homeJerseyMaterial = Resources.Load<Material>(homeJerseyLocation);
        }
        if (_awayJerseyMaterial == null) {
            _awayJerseyMaterial = Resources.Load<Material>(awayJerseyLocation);
        }
    }

    /// <summary>
    /// Clearing both fields afterwards makes the getters load fresh assets on the next read.
    /// </summary>
    public void UnloadCache() {
        Resources.UnloadAsset(_homeJerseyMaterial);
        Resources.UnloadAsset(_awayJerseyMaterial);
        _homeJerseyMaterial = null;
        _awayJerseyMaterial = null;
    }

}
