/*
 * On scene start destroys the Personaje object if present, since its ponRopa component keeps it
 * across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitaPersonaje : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if(GameObject.Find("Personaje") != null)
        {
            Destroy(GameObject.Find("Personaje").gameObject);
        }
    }
}
