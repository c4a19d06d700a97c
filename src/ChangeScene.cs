/*
 * Scene-loading helpers for UI events; when cambiaAutomatico is set, Start loads nombreEscena
 * immediately.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour {

    public bool cambiaAutomatico;
    public string nombreEscena;

    public void CambiaEscena (string escena) {
        SceneManager.LoadScene(escena, LoadSceneMode.Single);
        }
	
    public void Start()
    {
        if (cambiaAutomatico)
        {
            SceneManager.LoadScene(nombreEscena, LoadSceneMode.Single);
        }
    }

    /// <summary>
    /// Stores the room that CambiaSala.Start reads as lugar; the int is cast to byte.
    /// </summary>
    public void regresaEnLugar(int lugar)
    {
        GameObject.Find("Settings").GetComponent<Settings>().lugarCasa = (byte)lugar;
    }

    public void mandaAGym(bool lugar)
    {
        GameObject.Find("Settings").GetComponent<Settings>().lugarGym = lugar;
    }
}
