/*
 * Shows the coin count from Settings in the first child's Text when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ponMonedas : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.GetChild (0).GetComponent<Text>().text = GameObject.Find ("Settings").GetComponent<Settings> ().monedas+string.Empty;
	}
}
