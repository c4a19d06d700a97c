/*
 * Fills the top of an orthographic camera view with a grid of blocks under a new Contenedor
 * object, counting in restantes the ones that can be cleared. When restarBloques brings that count
 * to zero, the grid is rebuilt, the Player scores 150 points and the ball is reset.
 */
using UnityEngine;

public class PonBloques : MonoBehaviour
{
    public GameObject[] bloques;
    public GameObject indestructible, premio;
    float x = 0, y = 0;
    public byte restantes = 0;
    byte porcentaje = 10;
    Camera cam;
    float height, width;
    // Use this for initialization
    void Start()
    {
        cam = Camera.main;

        // Visible height is twice orthographicSize; x and y start at the top-left corner of a view
        // centered on the origin.
        height = 2f * cam.orthographicSize;
        width = height * cam.aspect;
        x = -width / 2;
        y = height / 2;
        ponEscenario();
    }


    public void restarBloques()
    {
        // As a byte, restantes passes the check only at exactly 0.
        restantes--;
        if (restantes <= 0)
        {
            // ponEscenario works from the current x and y, so they are put back at the corner
            // first.
            x = -width / 2;
            y = height / 2;
            Destroy(GameObject.Find("Contenedor"));
            ponEscenario();
            GameObject.Find("Player").GetComponent<mueveConDedo>().puntos += 150;
            GameObject.Find("Player").GetComponent<mueveConDedo>().actualizaPuntos();
            GameObject.Find("Pelota").GetComponent<Pelota>().reiniciaBola();
        }
    }

    void ponEscenario()
    {
        GameObject contenedor = new GameObject();
        contenedor.name = "Contenedor";
        y -= .4f;
        x += .2f;
        while (y > .5f)
        {
            // Each row is 0.3 lower and rows continue while y is above 0.5; with orthographicSize
            // 5 the first row sits at 5 - 0.4 - 0.3 = 4.3.
            y -= .3f;
            while (x + 1.6f < width / 2)
            {
                x += .7f;
                // The int Random.Range excludes 100, so rolls 0 to 10 (11 in 100) give
                // indestructible blocks, 91 to 99 (9 in 100) prizes, and the rest ordinary blocks.
                byte tirada = (byte)Random.Range(0, 100);
                if (tirada <= porcentaje)
                {
                    // Indestructible blocks are not added to restantes, so clearing needs only the
                    // others.
                    GameObject aux = Instantiate(indestructible, new Vector3(x, y, 90), Quaternion.identity);
                    aux.transform.SetParent(contenedor.transform);


                }
                //Premios.
                else if (tirada > 90)
                {
                    GameObject aux = Instantiate(premio, new Vector3(x, y, 90), Quaternion.identity);
                    aux.transform.SetParent(contenedor.transform);
                    restantes++;
                }
                else
                {
                    GameObject aux = Instantiate(bloques[Random.Range(0, bloques.Length)], new Vector3(x, y, 90), Quaternion.identity);
                    aux.transform.SetParent(contenedor.transform);
                    restantes++;
                }
            }
            x = -width / 2 + .2f;
        }

    }


}
