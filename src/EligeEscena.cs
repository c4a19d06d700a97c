/*
 * Loads the main scene when Settings reports iniciado, otherwise the splash scene, replacing all
 * loaded scenes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EligeEscena : MonoBehaviour
{
    public void elige()
    {        
        if (GameObject.Find("Settings").GetComponent<Settings>().iniciado)        
            SceneManager.LoadScene("main", LoadSceneMode.Single);                            
        else
            SceneManager.LoadScene("splash", LoadSceneMode.Single);
    }    
}
