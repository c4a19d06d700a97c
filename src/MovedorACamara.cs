/*
 * Reports a food id to ChecaComidas, then rises 12 units per second for 0.7 seconds (about 8.4
 * units), spins at 1500 degrees per second for another 0.7 seconds, then closes the Receptor
 * window and destroys itself.
 */
using UnityEngine;

public class MovedorACamara : MonoBehaviour
{
    private float tiempo;
    private bool llego;

    // Use this for initialization
    void Start()
    {
        // The id is the four characters starting at index 3, so a name shorter than 7 characters
        // throws. For example, "abcWXYZ" gives "WXYZ".
        GameObject.Find("ChecaComidas").GetComponent<ChecaComidas>().AumentaAlimento(name.Substring(3, 4));
    }

    // Update is called once per frame
    void Update()
    {
        tiempo += Time.deltaTime;
        if (!llego)
        {
            transform.position += Vector3.up * Time.deltaTime * 12;
            // tiempo is reset when the rise ends, so the spin phase is timed from zero.
            if (tiempo > 0.7f)
            {
                llego = true;
                tiempo = 0;
            }
        }
        else
            if (tiempo < 0.7f)
                llegue();
            else
                Arrived();
    }
    void llegue()
    {
        transform.Rotate(Vector3.up * 1500 * Time.deltaTime);
    }
    void Arrived()
    {
        GameObject.Find("Receptor").GetComponent<AnimaUI>().salVentana();
        Destroy(gameObject);
    }
}
