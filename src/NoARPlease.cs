using UnityEngine;

public class NoARPlease : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
}
