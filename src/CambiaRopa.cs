/*
 * Equips gear prefabs loaded from Resources under Gear/ onto tagged attachment points. Each
 * cambiaRopa argument is a slot letter (c, a or t) followed by the prefab name. The slot's first
 * child is destroyed, the new prefab is parented with a reset local transform, and the name is
 * stored in both Settings and PlayerPrefs. Start replays the three saved names so the outfit is
 * rebuilt.
 */
using UnityEngine;

public class CambiaRopa : MonoBehaviour
{
	/// <summary>
	/// True only while a cambiaRopa call is running, which blocks nested calls.
	/// </summary>
	private bool apretado;

	// Use this for initialization
	private void Start ()
	{
		cambiaRopa("c" + PlayerPrefs.GetString("Cabello"));
		cambiaRopa("a" + PlayerPrefs.GetString("Accesorio"));
        cambiaRopa("t" + PlayerPrefs.GetString("Tenis"));
	}

	public void cambiaRopa(string ropa)
	{
		if (!apretado)
		{
			apretado = true;
			// The first character picks the slot, so "cX" targets the Cabello tag and loads
			// Gear/X; unknown letters do nothing.
			switch (ropa.Substring(0, 1))
			{
				case "c":
					var temporal = GameObject.FindGameObjectWithTag("Cabello");
					if (temporal.transform.childCount > 0)
					{
						// Only child 0 is removed, and any further children stay.
						Destroy(temporal.transform.GetChild(0).gameObject);
					}
					// The prefab is instantiated at the origin and then reparented, and its scale,
					// position and rotation are reset so it sits on the attachment point.
					var hijo = (GameObject) Instantiate(Resources.Load("Gear/" + ropa.Substring(1)), Vector3.zero, Quaternion.identity);
					hijo.transform.parent = temporal.transform;
					hijo.transform.localScale = Vector3.one;
					hijo.transform.localPosition = Vector3.zero;
					hijo.transform.localRotation = Quaternion.Euler(Vector3.zero);
					GameObject.Find("Settings").GetComponent<Settings>().cabello = ropa.Substring(1);
					PlayerPrefs.SetString("Cabello", ropa.Substring(1));
					break;
				case "a":
					temporal = GameObject.FindGameObjectWithTag("Accesorio");
					if (temporal.transform.childCount > 0)
					{
						Destroy(temporal.transform.GetChild(0).gameObject);
					}

				// "anada" empties the accessory slot without loading anything, but "nada" is still
				// saved as the choice.
				if (ropa != "anada")
				{
				    hijo = (GameObject) Instantiate(Resources.Load("Gear/" + ropa.Substring(1)), Vector3.zero,
						    Quaternion.Euler(Vector3.zero));

				    hijo.transform.parent = temporal.transform;
				    hijo.transform.localScale = Vector3.one;
				    hijo.transform.localPosition = Vector3.zero;
				    hijo.transform.localRotation = Quaternion.Euler(Vector3.zero);
				}
				GameObject.Find("Settings").GetComponent<Settings>().accesorio = ropa.Substring(1);
					PlayerPrefs.SetString("Accesorio", ropa.Substring(1));
					break;

				case "t":
                    // Sneakers use the same prefab twice, once under TenisDer and once under
                    // TenisIzq.
                    temporal = GameObject.FindGameObjectWithTag("TenisDer");
                    if (temporal.transform.childCount > 0)
                    {
                        Destroy(temporal.transform.GetChild(0).gameObject);
                    }
                    hijo = (GameObject)Instantiate(Resources.Load("Gear/" + ropa.Substring(1)), Vector3.zero, Quaternion.identity);
                    hijo.transform.parent = temporal.transform;
                    hijo.transform.localScale = Vector3.one;
                    hijo.transform.localPosition = Vector3.zero;
                    hijo.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    temporal = GameObject.FindGameObjectWithTag("TenisIzq");
                    if (temporal.transform.childCount > 0)
                    {
                        Destroy(temporal.transform.GetChild(0).gameObject);
                    }
                    hijo = (GameObject)Instantiate(Resources.Load("Gear/" + ropa.Substring(1)), Vector3.zero, Quaternion.identity);
                    hijo.transform.parent = temporal.transform;
                    hijo.transform.localScale = Vector3.one;
                    hijo.transform.localPosition = Vector3.zero;
                    hijo.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    GameObject.Find("Settings").GetComponent<Settings>().tenis = ropa.Substring(1);
                    PlayerPrefs.SetString("Tenis", ropa.Substring(1));
                    break;
			}
		}
		// This reset runs even when the guard skipped the body.
		apretado = false;
	}
}
