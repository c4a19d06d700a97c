using UnityEngine;

/// <summary>
/// Prize that falls at a constant 4 units per second.
/// </summary>
public class Premio : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.position += Vector3.down * Time.deltaTime * 4;
    }
}
