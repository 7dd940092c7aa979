/*
 * Recalculates the shared mesh's bounds and quadruples their size around the same centre, for
 * every renderer sharing that mesh.
 */
using UnityEngine;

public class MeshBoundExtender : MonoBehaviour {
    void Awake() {
        Mesh curMesh = GetComponent<MeshFilter>().sharedMesh;
        curMesh.RecalculateBounds();
        Bounds curBounds = curMesh.bounds;
        curBounds.size *= 4;
        curMesh.bounds = curBounds;
        GetComponent<MeshFilter>().sharedMesh = curMesh;
    }
}
