/*
 * Pairs one conference value with a flag saying whether it is switched on.
 */
using System;
using UnityEngine;

[Serializable]
public class ActiveConference {
    public Conference conference;
    public bool isActive;
}
