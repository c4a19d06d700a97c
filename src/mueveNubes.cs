/*
 * Moves a cloud sideways without end, wrapping it between x = -15 and 15.
 */
using UnityEngine;

public class mueveNubes : MonoBehaviour {
	public float velocidad;
	public bool ladoIzq;
	// Use this for initialization
	void Start () {
		// The int overload returns a whole number from -15 to 14.
		transform.localPosition = new Vector3(Random.Range(-15,15), transform.localPosition.y, transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition += Vector3.right*Time.deltaTime*velocidad;
		// With ladoIzq set, only passing -15 wraps the cloud to 15, which suits a negative
		// velocidad; otherwise passing 15 wraps it to -15.
		if (ladoIzq) {
			if (transform.localPosition.x  < -15f) {
				transform.localPosition = new Vector3(15, transform.localPosition.y, transform.localPosition.z);	
			}
		} else {
			if (transform.localPosition.x  > 15f) {
				transform.localPosition = new Vector3(-15, transform.localPosition.y, transform.localPosition.z);	
			}
		}
	}
}
