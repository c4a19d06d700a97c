/*
 * Turns Personaje to face y 180 at local position (0, -33, 90) and activates only one of the two
 * pieces of equipment, chosen by Settings.lugarGym.
 */
using UnityEngine;

public class ManagerGym : MonoBehaviour
{
    public GameObject pesas;
    public GameObject corredora;
    // Use this for initialization
    void Start()
    {
        GameObject personaje = GameObject.Find("Personaje");
        personaje.transform.eulerAngles = Vector3.up * 180;
        personaje.transform.localPosition = new Vector3(0, -33f, 90);
        pesas.SetActive(GameObject.Find("Settings").GetComponent<Settings>().lugarGym);
        corredora.SetActive(!GameObject.Find("Settings").GetComponent<Settings>().lugarGym);
    }
}
