/*
 * Marks whether a cloud save operation is saving or loading.
 */
using UnityEngine;

public enum CloudSaveProcess
{
	SAVING,
	LOADING
}
