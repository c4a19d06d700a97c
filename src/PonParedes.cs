/*
 * Moves the first three children to the top, right and left edges of the main orthographic
 * camera's view, measured from the world origin, so they line the view at any screen aspect.
 */
using UnityEngine;

public class PonParedes : MonoBehaviour
{
    Camera cam;
    float height, width;
    // Use this for initialization
    void Start()
    {
        cam = Camera.main;

        height = 2f * cam.orthographicSize;
        width = height * cam.aspect;

        transform.GetChild(0).transform.position = Vector3.up * height / 2;
        transform.GetChild(1).transform.position = Vector3.right * width / 2;
        transform.GetChild(2).transform.position = Vector3.left * width / 2;
    }
}
