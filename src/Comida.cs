/*
 * On touching a collider named Boca, this food piece plays that collider's sound, resets
 * GeneraAlimento.creados and destroys its parent object.
 */
using UnityEngine;

public class Comida : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "Boca")
        {
            GameObject.Find("Alimentos").GetComponent<GeneraAlimento>().creados = false;
            other.transform.gameObject.GetComponent<AudioSource>().Play();
            Destroy(this.transform.parent.gameObject);
        }
    }
}
