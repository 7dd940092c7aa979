/*
 * Serializable holder for one string field that starts empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class SupahTest {
	public String unlockedShoes = string.Empty;
}
