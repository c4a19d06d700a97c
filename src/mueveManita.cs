/*
 * Moves a UI hand back and forth along x, y or both. aux swings between 0 and 1.5, and direccion,
 * the step per second, gives both the speed and the direction of motion. InvX and InvY reverse
 * their axis.
 */
using UnityEngine;

public class mueveManita : MonoBehaviour
{
    public bool x;
    public bool y;
    public bool InvX;
    public bool InvY;
    private bool adelante = true;
    private float aux;
    private sbyte direccion = 2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // direccion starts at 2, so the first leg runs twice as fast. After aux reaches 1.5 it
        // switches between -1 and 1.
        aux += Time.deltaTime * direccion;
        if (aux <= 0)
            direccion = 1;
        if (aux >= 1.5f)
            direccion = -1;
        // The movement is in world units per second of RectTransform position, not in pixels.
        if (x)
        {
            if (!InvX)
                GetComponent<RectTransform>().position += Vector3.right * Time.deltaTime * direccion;
            else
                GetComponent<RectTransform>().position -= Vector3.right * Time.deltaTime * direccion;
        }
        if (y)
        {
            if (!InvY)
                GetComponent<RectTransform>().position += Vector3.up * Time.deltaTime * direccion;
            else
                GetComponent<RectTransform>().position -= Vector3.up * Time.deltaTime * direccion;
        }
    }
}
