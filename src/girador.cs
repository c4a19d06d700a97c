using UnityEngine;

public class girador : MonoBehaviour
{
    public byte velocidad;

    // Update is called once per frame
    void Update()
    {
        // Spins about local Z at velocidad degrees per second. Being a byte, velocidad stays
        // within 0–255.
        transform.Rotate(Vector3.forward * Time.deltaTime * velocidad);
    }
}
