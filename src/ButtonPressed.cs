/*
 * Hold-to-act camera control for a UI button: pointer down and up toggle ispressed, and while it
 * is set Update moves or turns the main camera according to opcion. After each step checaCuadro
 * keeps the camera inside a square on the ground plane.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonPressed : MonoBehaviour,IPointerDownHandler, IPointerUpHandler
{
	public byte opcion;
	private Camera cam;
	private bool ispressed = false;
	private float maximoMov = 5f;

	// Use this for initialization
	private void Start ()
	{
		cam = Camera.main;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (!ispressed)
		{
			return;
		}

		// 0 and 1 move 2 units per second along the view direction, 2 and 3 yaw one degree per
		// frame, and other values only clamp.
		switch (opcion)
		{
			case 0:
				cam.transform.position = cam.transform.position + cam.transform.forward * Time.deltaTime * 2;
				break;
			case 1:
				cam.transform.position = cam.transform.position - cam.transform.forward * Time.deltaTime * 2;
				break;
			case 2:
				cam.transform.Rotate(Vector3.down);
				break;
			case 3:
				cam.transform.Rotate(Vector3.up);
				break;
		}
		checaCuadro();
	}

	/// <summary>
	/// Clamps x and z to the range from -maximoMov to maximoMov and pins y to 0, so x 6.2 becomes
	/// 5.
	/// </summary>
	private void checaCuadro()
	{
		if (cam.transform.position.x < -maximoMov)
		{
			cam.transform.position = new Vector3(-maximoMov, 0, cam.transform.position.z);
		}

		if (cam.transform.position.x > maximoMov)
		{
			cam.transform.position = new Vector3(maximoMov, 0, cam.transform.position.z);

		}

		if (cam.transform.position.z < -maximoMov)
		{
			cam.transform.position = new Vector3(cam.transform.position.x, 0, -maximoMov);

		}

		if (cam.transform.position.z > maximoMov)
		{
			cam.transform.position = new Vector3(cam.transform.position.x, 0, maximoMov);

		}

		if (cam.transform.position.y != 0)
		{
			cam.transform.position = new Vector3(cam.transform.position.x, 0, cam.transform.position.z);

		}
	}


	public void OnPointerDown(PointerEventData eventData)
	{
		ispressed = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		ispressed = false;
	}
}
