/*
 * On each left click, casts a ray from the main camera through the cursor and reacts to the name
 * of the 3D collider hit: each known name spawns its food prefab from alimentos as a child of the
 * matching posiciones entry and opens the Receptor window through AnimaUI. Unknown names and
 * clicks that hit nothing do nothing.
 */
using UnityEngine;

public class RecolectorComida : MonoBehaviour
{
    public GameObject[] alimentos;
    public Transform[] posiciones;
    GameObject receptor;
    // Use this for initialization
    void Start()
    {
        // Looked up once; every recognised hit uses it, so a Receptor object with AnimaUI has to
        // exist when the scene starts.
        receptor = GameObject.Find("Receptor");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                switch (hit.transform.name)
                {
                    case "limon":
                        // Instantiate with a parent treats the prefab's transform as local values,
                        // so the food appears relative to the given position object.
                        Instantiate(alimentos[0], posiciones[0]);
                        receptor.GetComponent<AnimaUI>().entraVentana();
                        break;
                    case "aguacate":
                        Instantiate(alimentos[1], posiciones[1]);
                        receptor.GetComponent<AnimaUI>().entraVentana();
                        break;
                    case "maizal":
                        Instantiate(alimentos[2], posiciones[2]);
                        receptor.GetComponent<AnimaUI>().entraVentana();
                        break;
                    case "manzano":
                        Instantiate(alimentos[3], posiciones[3]);
                        receptor.GetComponent<AnimaUI>().entraVentana();
                        break;
                    case "tomate":
                        Instantiate(alimentos[4], posiciones[4]);
                        receptor.GetComponent<AnimaUI>().entraVentana();
                        break;                    
                    case "pollo":
                        Instantiate(alimentos[5], posiciones[5]);
                        // The animal objects also play their own AudioSource, so they need one.
                        hit.transform.gameObject.GetComponent<AudioSource>().Play();
                        receptor.GetComponent<AnimaUI>().entraVentana();
                        break;
                    case "vaca":
                        // This case reads index 7, so alimentos and posiciones need at least eight
                        // entries; index 6 is read by no case.
                        Instantiate(alimentos[7], posiciones[7]);
                        hit.transform.gameObject.GetComponent<AudioSource>().Play();
                        receptor.GetComponent<AnimaUI>().entraVentana();
                        break;

                }
            }
        }
    }
}
