/*
 * Keeps the shared music player matched to each scene and to the music setting. On Start it swaps
 * in this scene's clip or silences the player, then mutes it from the stored "Musica" flag.
 * quitaPonMusica changes that flag, the mute state and the button sprite together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CambiaMusica : MonoBehaviour {
	public AudioClip cancion;
	public Sprite musSi;
	public Sprite musNo;
	public Sprite audSi;
	public Sprite audNo;
	public Button musica;
	public Button audio;
	public bool principal;
	// Use this for initialization
	void Start () {
		// A missing "Musica" key reads as 0, so music stays muted until the player turns it on.
		bool b = PlayerPrefs.GetInt ("Musica") == 1 ? true : false;
		if (principal) {
			if (b) {
				musica.image.sprite = musSi;
			} else {
				musica.image.sprite = musNo;
			}
		}
		if (cancion == null) {
			GameObject.FindGameObjectWithTag ("Settings").GetComponent<AudioSource>().Stop() ;
			GameObject.FindGameObjectWithTag ("Settings").GetComponent<AudioSource>().clip = null;
		}else if (GameObject.FindGameObjectWithTag ("Settings").GetComponent<AudioSource> ().clip != cancion) {
			GameObject.FindGameObjectWithTag ("Settings").GetComponent<AudioSource>().clip = cancion;
			GameObject.FindGameObjectWithTag ("Settings").GetComponent<AudioSource>().mute = false;
			GameObject.FindGameObjectWithTag ("Settings").GetComponent<AudioSource>().Play();
		}
		GameObject.Find ("Settings").GetComponent<AudioSource> ().mute = !b;
	}
	public void quitaPonMusica(){
		bool b = PlayerPrefs.GetInt ("Musica") == 1 ? true : false;
		GameObject.Find ("Settings").GetComponent<AudioSource> ().mute = b;
		if (!b) {
			musica.image.sprite = musSi;
		} else {
			musica.image.sprite = musNo;
		}
		PlayerPrefs.SetInt ("Musica", b ? 0 : 1);
	}
}
