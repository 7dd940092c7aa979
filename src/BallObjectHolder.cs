using UnityEngine;

/// <summary>
/// Sits on a ball-skin prefab and names its mesh and effects for BallController.
/// </summary>
public class BallObjectHolder : MonoBehaviour
{
	public GameObject ballMesh;
	public ParticleSystem ballOrbParticle;
	public ParticleSystem lightningParticle;
}
