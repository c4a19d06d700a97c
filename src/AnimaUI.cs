/*
 * Slides a UI panel sideways with coroutines: entraVentana moves it left until the RectTransform's
 * left offset reaches minX and then pins it there, and salVentana moves it right until that offset
 * reaches maxX.
 */
using UnityEngine;
using System.Collections;

public class AnimaUI : MonoBehaviour {
	public float maxX = 1500f;
	public float minX;
	private bool abajo;
	public float velocidad = 7;
	IEnumerator coroutine;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void entraVentana(){
		coroutine = bajaVentana ();
		StartCoroutine (coroutine);
	}
	public void salVentana(){
		coroutine = subeVentana ();
		StartCoroutine (coroutine);
	}
	IEnumerator bajaVentana(){
		bool temp = true;
		while (temp){
			yield return new WaitForSeconds (0.01f);
			if(GetComponent<RectTransform>().offsetMin.x > minX){
				transform.position+=Vector3.left*velocidad;
			}
			else{
				// Setting offsetMin to minX and offsetMax to -minX removes any overshoot left by
				// the last step.
				GetComponent<RectTransform> ().offsetMin = new Vector2 (minX, 0);
				GetComponent<RectTransform> ().offsetMax = new Vector3(-minX, 0);
				temp = false;
				abajo = true;
			}
		}
	}
	IEnumerator subeVentana(){
		bool temp = true;
		while (temp) {
			yield return new WaitForSeconds (0.01f);
			if(GetComponent<RectTransform>().offsetMin.x < maxX){
				// Each 0.01 s step moves velocidad units (7 by default), and this exit loop moves
				// 1.3 times that, which is 9.1 units.
				transform.position+=Vector3.right*velocidad*1.3f;
			}
			else{
				temp = false;
			}
		}
	}
}
