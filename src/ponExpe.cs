/*
 * Fills the experience bar and level labels. Once per new day it scores the last intake by
 * changing experience according to how far ingestaCalorica was from ingestaMax, then resets the
 * intake counters. Reaching the threshold raises the level and loads the level-up video scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class ponExpe : MonoBehaviour {
	private Settings settings;
	public Text nivelText;
	public Text llenaNivel;
	private byte nivel;
	private int puntosExp;
	// Use this for initialization
	void Start () {
		settings = GameObject.Find ("Settings").GetComponent<Settings> ();
		nivel = (byte)PlayerPrefs.GetInt ("Nivel");
		// The threshold is nivel*150 + 50, for example 350 points at level 2.
		GetComponent<Slider> ().maxValue = nivel*150 +50;
		puntosExp = settings.puntosExperiencia;
		if (System.DateTime.Today.Day != settings.dia || System.DateTime.Today.Month != settings.mes) {
			settings.ActualizaFecha ();
			// Being over or under counts the same: with ingestaMax at 2000, eating 1750 or 2250
			// gives 250, which adds 0.
			float caloriasFaltantes = Mathf.Abs(settings.ingestaMax - settings.ingestaCalorica);
			if (caloriasFaltantes < 100) {
				settings.AfectaExperiencia (30);
			} else if (caloriasFaltantes < 200) {
				settings.AfectaExperiencia (15);
			} else if (caloriasFaltantes < 300) {
				settings.AfectaExperiencia (0);
			}else if (caloriasFaltantes < 400) {
				settings.AfectaExperiencia (-5);
			}else if (caloriasFaltantes < 500) {
				settings.AfectaExperiencia (-10);
			}else {
				settings.AfectaExperiencia (-15);
			}
			puntosExp = settings.puntosExperiencia;
			settings.ingestaCalorica = 0;
			settings.auxiliarComida = 0;
		}
		if (puntosExp >= (nivel*150 +50)) {
			print ("EXP = " + puntosExp);
			// Extra points carry over: 400 points at level 2 keeps 50 toward the next level.
			puntosExp -= (nivel*150 +50);
			int x = PlayerPrefs.GetInt("Nivel");
			x ++;
			print(x+" Nivel a guardar");
			PlayerPrefs.SetInt ("Nivel",x);
			settings.puntosExperiencia = puntosExp;
			PlayerPrefs.SetInt ("Experiencia", puntosExp);
			print ("EXP = " + puntosExp);
			SceneManager.LoadScene ("videoSubeNivel");
		}
		// Start keeps running after the scene load call, so these labels show the old threshold
		// but the new stored level.
		llenaNivel.text = puntosExp + "/"+(nivel*150 +50);
		nivelText.text = PlayerPrefs.GetInt ("Nivel") + string.Empty;
		print (PlayerPrefs.GetInt ("Nivel") + " Nivel actual");

		GetComponent<Slider> ().value = puntosExp;
	
	}
}
