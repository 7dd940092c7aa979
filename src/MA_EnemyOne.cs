/*
 * Moves the object down and sideways each frame by offsets fixed in Awake and spins it. It spawns
 * the explosion prefab on each collision and destroys itself once below y -5.
 */
using UnityEngine;

public class MA_EnemyOne : MonoBehaviour {
	public GameObject ExplosionParticlePrefab;
	private Transform trans;
	private float speed;
	private float horizSpeed;
	
	void Awake() {
		useGUILayout = false;
		trans = transform;
		speed = UnityEngine.Random.Range(-3, -8) * Time.deltaTime;
		horizSpeed = UnityEngine.Random.Range(-3, 3) * Time.deltaTime;
	}
	
	void OnCollisionEnter(Collision collision) {
		// The explosion is spawned, but this object stays alive.
		GameObject.Instantiate(ExplosionParticlePrefab, trans.position, Quaternion.identity);
	}
	
	void Update () {
		Vector3 temp = trans.position;
		temp.x += horizSpeed;
		temp.y += speed;
		trans.position = temp;
		trans.Rotate(Vector3.down * 300 * Time.deltaTime);
		if(trans.position.y < -5) {
			Destroy(gameObject);
		}
	}
}
