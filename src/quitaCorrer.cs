using UnityEngine;

public class quitaCorrer : MonoBehaviour {
	public Animator anim;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void quitaVel(){
		// Looked up by name on every call; the Animator must be on the first child of "Personaje".
		anim = GameObject.Find ("Personaje").transform.GetChild (0).GetComponent<Animator> ();
		anim.SetFloat ("Speed", 0);
	}
}
