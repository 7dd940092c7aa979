/*
 * The Start and Update bodies are empty, so the component does nothing.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
