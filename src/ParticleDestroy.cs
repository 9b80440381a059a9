/*
 * Destroys the object once its particle system is no longer alive.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour {
	void LateUpdate () {
		if(particleSystem.IsAlive() == false){
			Destroy(gameObject);
		}
	}
}
