using UnityEngine;
using UnityEngine.UI;

public class mueveConDedo : MonoBehaviour
{
    private bool presionado;
    private Camera cam;
    private float height, width;
    public int puntos;
    private byte vidas = 5;
    public Text texto;
    public Image[] vidaImage;
    public GameObject Home, reset;
    private GameObject settings;
    private bool muerto;
    private bool atrapoBueno;

    // Use this for initialization
    void Start()
    {
        cam = Camera.main;
        // The orthographic view height is 2 × size. For example, size 5 with aspect 0.5625 gives
        // height 10 and width 5.625.
        height = 2f * cam.orthographicSize;
        width = height * cam.aspect;
        texto = GameObject.Find("Puntos").GetComponent<Text>();
        settings = GameObject.Find("Settings");
    }

    // Update is called once per frame
    void Update()
    {
        if (!muerto)
        {
            if (Input.GetMouseButtonDown(0))
            {
                presionado = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                presionado = false;
            }
            if (presionado)
            {
                // While held, only x follows the finger. Building a Vector2 also sets z to 0.
                transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, transform.position.y);
            }
            // The right edge clamps at width/2 - 0.3. The left check fires only past -width/2
            // itself, then snaps 0.3 inside.
            if (transform.position.x > width / 2 - 0.3f)
            {
                transform.position = new Vector3(width / 2 - 0.3f, transform.position.y, transform.position.z);
            }
            if (transform.position.x < width / -2)
            {
                transform.position = new Vector3((width / -2) + 0.3f, transform.position.y, transform.position.z);
            }
            // At zero lives, Home and reset are shown and all input and collisions stop.
            if (vidas <= 0)
            {
                Home.SetActive(true);
                reset.SetActive(true);
                muerto = true;
            }
        }
    }
    /// <summary>
    /// Tags: Bueno adds 1 point, Malo costs a life and Gol adds 50.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (!muerto)
        {
            if (col.tag == "Bueno")
            {
                puntosSum();
                GameObject.Find("Expulsa").GetComponent<SueltaCosas>().suenaBueno();
                atrapoBueno = true;
                Destroy(col.gameObject);
            }
            if (col.tag == "Malo")
            {
                golpe();
                GameObject.Find("Expulsa").GetComponent<SueltaCosas>().suenaMalo();
                Destroy(col.gameObject);
            }
            if (col.tag == "Gol")
            {
                puntos += 50;
                actualizaPuntos();
                Destroy(col.gameObject);
            }
        }
    }
    /// <summary>
    /// Indexes with the decremented count, so with 5 lives vidaImage needs 5 entries, hidden from
    /// last to first. Pelota also calls this. With no lives left it costs nothing.
    /// </summary>
    public void golpe()
    {
        if (vidas == 0) return;
        vidas--;
        vidaImage[vidas].enabled = false;
    }
    public void puntosSum()
    {
        puntos += 1;
        actualizaPuntos();
    }
    /// <summary>
    /// atrapoBueno is set once any Bueno is caught, changing the rate from a coin per 10 points to a
    /// coin per 4. For example, 40 points give 4 or 10 coins.
    /// </summary>
    public void sumaMonedas()
    {
        if (atrapoBueno)
            settings.GetComponent<Settings>().AumentaMonedas(puntos / 4);
        else
            settings.GetComponent<Settings>().AumentaMonedas(puntos / 10);
    }
    public void actualizaPuntos()
    {
        texto.text = puntos + " Pts";
    }
}
