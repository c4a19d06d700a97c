/*
 * Counts the time since the last click or tap. After 3 seconds it shows the hint hands. If
 * personaje is set, it changes the Personaje face through ponRopa.cambiaCara at 4, 10, 20, 25, 30
 * and 40 seconds, using faces 2 to 7. A click resets the timer and every flag, hides the hands and
 * restores face 2. Each flag makes its step fire once per idle period.
 */
using UnityEngine;

public class Inactividad : MonoBehaviour
{
    private float tiempo;
    public GameObject[] manitas;
    public bool personaje;
    private bool manos, cara0, cara1, cara2, cara3, cara4, cara5;
    // Use this for initialization
    void Start()
    {
        // Hidden at start so the hints appear only after the idle time.
        for (byte i = 0; i < manitas.Length; i++)
            manitas[i].SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        tiempo += Time.deltaTime;
        if (tiempo > 3 && !manos)
        {
            for (byte i = 0; i < manitas.Length; i++)
            {
                // The flag is set inside the loop, so with an empty array manos stays false.
                manos = true;
                manitas[i].SetActive(true);
            }
        }
        // Input.GetMouseButtonDown(0) also reports touches on mobile, so a tap resets the idle
        // state too.
        if (Input.GetMouseButtonDown(0))
        {
            tiempo = 0;
            manos = false;
            cara0 = false;
            cara1 = false;
            cara2 = false;
            cara3 = false;
            cara4 = false;
            cara5 = false;
            if (personaje)
                GameObject.Find("Personaje").GetComponent<ponRopa>().cambiaCara(2);
            for (byte i = 0; i < manitas.Length; i++)
                manitas[i].SetActive(false);
        }
        if (personaje)
        {
            // The checks run in rising order, so if a single frame crossed several thresholds, the
            // highest face applied in that frame would stay.
            if (tiempo > 4 && !cara0)
            {
                cara0 = true;
                GameObject.Find("Personaje").GetComponent<ponRopa>().cambiaCara(2);
            }
            if (tiempo > 10 && !cara1)
            {
                cara1 = true;
                GameObject.Find("Personaje").GetComponent<ponRopa>().cambiaCara(3);
            }
            if (tiempo > 20 && !cara2)
            {
                cara2 = true;
                GameObject.Find("Personaje").GetComponent<ponRopa>().cambiaCara(4);
            }
            if (tiempo > 25 && !cara3)
            {
                cara3 = true;
                GameObject.Find("Personaje").GetComponent<ponRopa>().cambiaCara(5);
            }
            if (tiempo > 30 && !cara4)
            {
                cara4 = true;
                GameObject.Find("Personaje").GetComponent<ponRopa>().cambiaCara(6);
            }
            if (tiempo > 40 && !cara5)
            {
                cara5 = true;
                GameObject.Find("Personaje").GetComponent<ponRopa>().cambiaCara(7);
            }
        }
    }
}
