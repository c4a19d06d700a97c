/*
 * Character setup screen: personajePon spawns the chosen character prefab and an overseer. After
 * that, Update reshapes the body every frame from the slider. eligeColor applies a skin tone to
 * the shared material and saves it as hex.
 */
using UnityEngine;
using UnityEngine.UI;

public class RegistroAux : MonoBehaviour
{
	private byte sexo;
	private GameObject settings;
	private Animator anim;
	public GameObject overseer;
	public Slider slid;
	private float imc;
	/// <summary>
	/// True while a spawned Personaje exists to reshape; Update clears it once none is found.
	/// </summary>
	private bool puesto;
	private GameObject personaje;
	private byte color;
	public GameObject fondoTono;
	public GameObject[] tonos;
    public Material piel;
    public Text nombre;

    /// <summary>
    /// Blocks repeated personajePon calls until Regresando clears it.
    /// </summary>
    public bool presionado;
    
	// Use this for initialization
	void Start ()
	{
        if (PlayerPrefs.GetString("Nombre") != string.Empty)
		{
            nombre.text= PlayerPrefs.GetString("Nombre");
        }
	}
	
	// Update is called once per frame
	private void Update ()
	{
        if (GameObject.Find("Personaje") == null)
        {
            puesto = false;
        }
		if (puesto)
		{
			// Uses the same rule as CambiaSala.Awake with the slider as the weight: divide by
			// 1.44, clamp to 16..40, then scale around 22.5. A slider value of 36 gives 25, resta
			// 2.5 and a width of about 1.07.
			imc = slid.value / 1.44f;
			var multX = 0f;
			var multZ = 0f;
			if (imc < 16) { imc = 16f;}
			if (imc > 40) { imc = 40f;}
			float resta;
			if (imc <= 22.5)
			{
				multX = -0.046153847f;
				multZ = 0.0615384f;
				resta = 22.5f - imc;
			}
			else
			{
				multX = 0.0285714f;
				multZ = -0.017142856f;
				resta = imc - 22.5f;
			}

			personaje.transform.GetChild(0).transform.localScale = new Vector3(1 + resta * multX, 1, 1 + resta * multX);
			personaje.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(1).transform.localScale =
				new Vector3(1 + multZ * resta, 1, 1 + multZ * resta);
		}
	}

	public void personajePon(int sexoB)
	{
		if (!presionado)
		{
			presionado = true;
			// The old Personaje and Overseer(Clone) objects are destroyed before new ones are
			// made.
			if (GameObject.Find("Personaje") != null)
			{
				Destroy(GameObject.Find("Personaje"));
			}

			if (GameObject.Find("Overseer(Clone)") != null)
			{
				Destroy(GameObject.Find("Overseer(Clone)"));
			}

			sexo = (byte)sexoB;
			PlayerPrefs.SetInt("Sexo", sexoB);
			GetComponent<AnimaUI>().salVentana();
			GameObject.Find("Settings").GetComponent<Settings>().ponRopaInicial(sexo);
			// Loaded from the Resources folder named by sexo, then placed at y 0.4 facing y 180
			// and scaled by 1.3.
			personaje = (GameObject) Instantiate(Resources.Load(sexo + "/Personaje"), Vector3.zero, Quaternion.identity);
			personaje.name = "Personaje";
			personaje.transform.position = new Vector3(0.0f, 0.4f, 90);
			personaje.transform.rotation = Quaternion.Euler(Vector3.up * 180);
			personaje.transform.localScale = Vector3.one * 1.3f;
			Instantiate(overseer);
			puesto = true;
		}
	}

	public void Regresando()
	{
		presionado = false;
	}

	public void eligeColor(int tono)
	{
		color = (byte)tono;
		// Moves the fondoTono highlight onto the chosen tone's anchors; tono must be a valid index
		// into tonos.
		fondoTono.GetComponent<RectTransform>().anchorMin = tonos[tono].GetComponent<RectTransform>().anchorMin;
		fondoTono.GetComponent<RectTransform>().anchorMax = tonos[tono].GetComponent<RectTransform>().anchorMax;
        piel.color = tonos[tono].GetComponent<Image>().color;
        // Each channel is scaled by 255 and written as two hex digits, then "FF" for alpha.
        var numero = (int) (tonos[tono].GetComponent<Image>().color.r * 255);
        var temp = numero.ToString("X2");
        numero = (int)(tonos[tono].GetComponent<Image>().color.g * 255);
        temp += numero.ToString("X2");
        numero = (int)(tonos[tono].GetComponent<Image>().color.b * 255);
        temp += numero.ToString("X2");
        // For example, color (1, 0.5, 0.25) truncates to FF, 7F and 3F and is saved as FF7F3FFF.
        temp += "FF";
        PlayerPrefs.SetString("Color", temp);
	}
}
