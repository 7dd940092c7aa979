/*
 * Exposes a willPop flag, a multiplier and a direction vector in the inspector, plus a public Pop
 * entry point.
 */
using UnityEngine;
using DG.Tweening;

public class RectAcceleration : MonoBehaviour {

	public bool willPop;

	private RectTransform rect;
	private Vector2 origin;
	public float mul;
	private Vector3 dir;
	public Vector3 dir2;
	private float spd;

	void Awake () {
	}

	void OnEnable () {
	}

	public void Pop () {
	}

	void Update () {
	}

}
