/*
 * A serializable UnityEvent that passes a BasketPlayer to its listeners.
 */
using System;
using UnityEngine;

using UnityEngine.Events;
using UnityEngine.EventSystems;

[System.Serializable]
public class BasketPlayerEvent : UnityEvent<BasketPlayer> { }
