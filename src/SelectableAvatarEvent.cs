/*
 * A serializable UnityEvent that carries the SelectableAvatar that was chosen.
 */
using System;
using UnityEngine;

using UnityEngine.Events;
using UnityEngine.EventSystems;

[System.Serializable]
public class SelectableAvatarEvent : UnityEvent<SelectableAvatar> { }
