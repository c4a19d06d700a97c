/*
 * Instantiates the alimentos prefab only once, because the creados flag blocks every later call.
 */
using UnityEngine;

public class GeneraAlimento : MonoBehaviour
{
    public GameObject alimentos;
    public bool creados;

    public void CreaAlimentos()
    {
        if (!creados)
        {
            creados = true;
            Instantiate(alimentos);
        }
    }
}
