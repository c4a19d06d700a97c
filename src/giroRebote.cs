/*
 * Rocks the object around z within about ±angulo degrees at 90 times velocidad degrees per second.
 * eulerAngles.z is read in the range 0 to 360, so angles between angulo and 180 are past the
 * positive limit, and angles between 180 and 360 - angulo are past the negative one. invertido
 * swaps the sign used on each side.
 */
using UnityEngine;

public class giroRebote : MonoBehaviour
{
    public byte angulo = 15;
    public float velocidad = 1;
    private float aux;
    public bool invertido;

    // Use this for initialization
    void Start()
    {
        // Keeps the starting speed so that only its sign is switched later.
        aux = velocidad;
    }

    // Update is called once per frame
    void Update()
    {
        if (!invertido)
        {
            // With angulo 15, z = 16 gives -aux and turns the object back, and z = 340 gives aux.
            if (transform.eulerAngles.z > angulo)
                if (transform.eulerAngles.z < 180)
                {
                    velocidad = -aux;
                }
            if (transform.eulerAngles.z > 180)
                if (transform.eulerAngles.z < (360 - angulo))
                {
                    velocidad = aux;
                }
        }
        else
        {
            if (transform.eulerAngles.z > angulo)
                if (transform.eulerAngles.z < 180)
                {
                    velocidad = aux;
                }
            if (transform.eulerAngles.z > 180)
                if (transform.eulerAngles.z < (360 - angulo))
                {
                    velocidad = -aux;
                }
        }
        // With velocidad 1 this is 90 degrees per second.
        transform.Rotate(Vector3.forward * 90 * velocidad * Time.deltaTime);
    }
}
