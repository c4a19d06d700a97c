/*
 * Shows the food counts kept on the Settings object and lets buttons raise them, setting
 * Settings.cambioComida after every request.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChecaComidas : MonoBehaviour {
	public Text Car, Lec, Pol, Hue, Man, Lim, Agu, Elo, Jit;
	private Settings set;
	// Use this for initialization
	void Start () {
		set = GameObject.Find ("Settings").GetComponent<Settings> ();
		Car.text = set.Carne + string.Empty;
		Lec.text = set.Leche + string.Empty;
		Pol.text = set.Pollo + string.Empty;
		Hue.text = set.Huevo+string.Empty;
		Jit.text = set.Jitomate+string.Empty;
		Lim.text = set.Limon+string.Empty;
		Agu.text = set.Aguacate+string.Empty;
		Elo.text = set.Elote+string.Empty;
		Man.text = set.Manzana+string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Each count stops at 5, and its label is rewritten only when the count rises. "Carn" raises
	/// both Carne and Leche, and "Poll" raises both Pollo and Huevo. For example, with Carne at 5
	/// and Leche at 3, "Carn" leaves Carne at 5 and makes Leche 4.
	/// </summary>
	public void AumentaAlimento(string alimento){
		switch (alimento) {
		case "Carn":
			if (set.Carne < 5) {
				set.Carne++;
				Car.text = set.Carne + string.Empty;
			}
			if (set.Leche < 5) {
				set.Leche++;
				Lec.text = set.Leche + string.Empty;
			}
			break;
		case "Poll":
			if (set.Pollo < 5) {
				set.Pollo++;
				Pol.text = set.Pollo + string.Empty;
			}
			if (set.Huevo < 5) {
				set.Huevo++;
				Hue.text = set.Huevo + string.Empty;
			}
			break;
		case "Agua":
			if (set.Aguacate < 5) {
				set.Aguacate++;
				Agu.text = set.Aguacate + string.Empty;
			}
			break;
		case "Limo":
			if (set.Limon < 5) {
				set.Limon++;
				Lim.text = set.Limon + string.Empty;
			}
			break;
		case "Maiz":
			if (set.Elote < 5) {
				set.Elote++;
				Elo.text = set.Elote + string.Empty;
			}
			break;
		case "Manz":
			if (set.Manzana < 5) {
				set.Manzana++;
				Man.text = set.Manzana + string.Empty;
			}
			break;
		case "Jito":
			if (set.Jitomate < 5) {
				set.Jitomate++;
				Jit.text = set.Jitomate + string.Empty;
			}
			break;
		}
		// This flag is set even for an unknown key or when every count was already 5.
		set.cambioComida = true;
	}
}
