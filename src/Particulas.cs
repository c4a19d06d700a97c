using UnityEngine;

public class Particulas : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Plays the particle system once and destroys the object after 3 seconds.
		GetComponent<ParticleSystem>().Play();
        Destroy(gameObject, 3);
	}
}
