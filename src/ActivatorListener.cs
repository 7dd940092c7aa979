/*
 * Fires one event when any watched object becomes active and another when all of them are
 * inactive. On Awake the listener adds an ActivatorTrigger to each watched object, whose OnEnable
 * and OnDisable relay back into the listener. Before raising the disabled event, the listener
 * re-checks every watched object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class ActivatorListener : MonoBehaviour {
	public List<GameObject> activators;
	public UnityEvent onActivatorEnabled;
	public UnityEvent onActivatorDisabled;

	/// <summary>
	/// If at least one object is already active in the hierarchy at Awake, the enabled event is
	/// raised once straight away. Later objects still get triggers once the flag is true.
	/// </summary>
	void Awake () {
		bool anyActivatorActive = false;
		for (int i = 0, l = activators.Count; i < l; i++) {
			if (!anyActivatorActive) {
				anyActivatorActive = AddTrigger(activators[i]);
			} else {
				AddTrigger(activators[i]);
			}
		}

		if (anyActivatorActive) {
			OnEnabledAction();
		}
	}

	private bool AddTrigger (GameObject go) {
		ActivatorTrigger trigger = go.AddComponent<ActivatorTrigger>();
		trigger.listener = this;

		trigger.onActivatorEnabled = new UnityEvent();
		trigger.onActivatorEnabled.AddListener(OnEnabledAction);
		trigger.onActivatorDisabled = new UnityEvent();
		trigger.onActivatorDisabled.AddListener(OnDisabledAction);

		return go.activeInHierarchy;
	}

	public void OnEnabledAction () {
		if (onActivatorEnabled != null) {
			onActivatorEnabled.Invoke();
		}
	}
	
	/// <summary>
	/// An object going inactive raises the disabled event only if no other non-null watched object
	/// is still active in the hierarchy.
	/// </summary>
	public void OnDisabledAction () {
		bool willDisable = true;

		for (int i = 0, l = activators.Count; i < l; i++) {
			if (activators[i] == null) {
				continue;
			}

			if (activators[i].activeInHierarchy) {
				willDisable = false;
			}
		}

		if (willDisable && onActivatorDisabled != null) {
			onActivatorDisabled.Invoke();
		}

	}

}

public class ActivatorTrigger : MonoBehaviour {
	public ActivatorListener listener;
	[HideInInspector]
	public UnityEvent onActivatorEnabled;
	[HideInInspector]
	public UnityEvent onActivatorDisabled;

	void OnEnable () {
		if (onActivatorEnabled != null) {
			onActivatorEnabled.Invoke();
		}
	}

	void OnDisable () {
		if (onActivatorEnabled != null) {
			onActivatorDisabled.Invoke();
		}
	}
}
