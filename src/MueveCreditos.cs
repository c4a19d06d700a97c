/*
 * Scrolls the credits upward at 8 local units per second, whatever the frame rate.
 */
using UnityEngine;

public class MueveCreditos : MonoBehaviour {

    private void Update()
    {
		transform.localPosition += Vector3.up*Time.deltaTime*8f;
    }
}
