/*
 * Makes a dropped item fall, faster the later it spawns, and remove itself below y = -6, reporting
 * a golpe to the Player when a good item gets that far.
 */
using UnityEngine;

public class Tirado : MonoBehaviour
{
    public bool bueno;
    float velocidad = 3;
    // Use this for initialization
    void Start()
    {
        // Speed is fixed at spawn: after 90 seconds of tiempoTotal it is 3 * (1 + 2) = 9 units per
        // second.
        velocidad *= 1+GameObject.Find("Expulsa").GetComponent<SueltaCosas>().tiempoTotal/45;
    }
    void Update()
    {
        transform.position += Vector3.down * velocidad * Time.deltaTime;
        if (transform.position.y < -6f)
        {
            if (bueno)
            {
                GameObject.Find("Player").GetComponent<mueveConDedo>().golpe();
            }
            Destroy(gameObject);
        }
    }
}
