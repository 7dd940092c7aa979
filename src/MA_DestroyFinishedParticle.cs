/*
 * Destroys its own GameObject on the first frame its ParticleSystem is no longer alive.
 */
using UnityEngine;

public class MA_DestroyFinishedParticle : MonoBehaviour {
	private ParticleSystem particles;
	
	void Awake() {
		useGUILayout = false;
		particles = GetComponent<ParticleSystem>();
	}

	void Update () {
		if(particles.IsAlive() == false) {			
			Destroy(gameObject);
		}
	}
}
