using UnityEngine;
using UnityEngine.UI;

public class checaPadres : MonoBehaviour {
	public Text numero;
	public GameObject advertencia;
	// Use this for initialization
	void Start () {
		advertencia.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void checaRespuesta(){
		// The typed text must match exactly; a wrong answer clears the field and shows the
		// warning.
		if (numero.text == "265") {
			advertencia.SetActive (false);
			GetComponent<AnimaUI> ().salVentana ();
		} else {
			numero.text = string.Empty;
			advertencia.SetActive (true);
		}
	}
}
