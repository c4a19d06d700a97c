/*
 * Moves the goalkeeper sideways at 3.5 units per second, turning back past x = 2.2 or x = -2.2.
 * Every 0.4 seconds, while it is inside ±2, it may reverse at random.
 */
using UnityEngine;

public class MuevePortero : MonoBehaviour
{
    private bool lado;
    private float velocidad = 3.5f;
    private float tiempo;
    // Update is called once per frame
    void Update()
    {
        tiempo += Time.deltaTime;
        if (lado)
        {
            transform.position += Vector3.right * velocidad * Time.deltaTime;
        }
        else
        {
            transform.position -= Vector3.right * velocidad * Time.deltaTime;
        }
        if (transform.position.x > 2.2f)
        {
            lado = false;
        }
        if (transform.position.x < -2.2f)
        {
            lado = true;
        }
        // The random reversal is checked every 0.4 seconds rather than every frame, and not near
        // the edges, where the bounds already turn it.
        if (tiempo > 0.4f)
        {
            tiempo = 0;
            if (transform.position.x < 2f && transform.position.x > -2f)
                if(Random.Range(0,10)>7f){
                    lado=!lado;
                }
        }
    }
}
