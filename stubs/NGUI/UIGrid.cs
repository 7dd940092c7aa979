// Stands in for NGUI's UIGrid: Reposition lays nothing out.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public void Reposition() { }
}
