/*
 * Spawns ball copies named "Sphere" at (0, 0, -7), counts goals on the marcador text, and turns
 * the goal total into coins and experience through Settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneraBalon : MonoBehaviour
{
    public GameObject balon;
    private int goles;
    private GameObject settings;
    public Text marcador;

    public void Start()
    {
        settings = GameObject.Find("Settings");
    }
    public void nuevoBalon()
    {
        GameObject ball = Instantiate(balon, Vector3.back * 7, Quaternion.Euler(Vector3.zero));
        ball.name = "Sphere";
    }

    public void golAnotado()
    {
        goles++;
        marcador.text = goles + string.Empty;
    }
    public void sumaMonedas()
    {
        // Both divisions are integer divisions, so 7 goals give 3 coins and 1 experience.
        settings.GetComponent<Settings>().AumentaMonedas(goles / 2);
        settings.GetComponent<Settings>().AfectaExperiencia(goles / 5);
    }

}
