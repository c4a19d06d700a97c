/*
 * Moves a dropper above the top edge of the view from side to side and, after random waits, spawns
 * a random good or bad item at its position. tiempoTotal counts time since start and is read by
 * each Tirado so later drops fall faster; suenaBueno and suenaMalo swap the AudioSource clip
 * before playing.
 */
using UnityEngine;

public class SueltaCosas : MonoBehaviour
{
    Camera cam;
    float height, width;
    private float tiempoAcumulado;
    float velocidad = .1f;
    float tiempo = 2;
    public float tiempoTotal;
    public GameObject[] buenos, malos;
    AudioSource bocina;
    public AudioClip bueno, malo;
    // Use this for initialization
    void Start()
    {
        bocina = GetComponent<AudioSource>();
        cam = Camera.main;
        height = 2f * cam.orthographicSize;
        width = height * cam.aspect;
        // Placed 2 units above the top edge, so items enter from off screen.
        transform.position = Vector3.up * (height / 2 + 2);
    }

    void Update()
    {
        if (transform.position.x > width / 2.2f)
        {
            velocidad = -0.1f;
        }
        if (transform.position.x < width / -2.2f)
        {
            velocidad = 0.1f;
        }
        // Moves 0.1 units per frame, not per second, turning back past width / 2.2 on either side.
        transform.position += Vector3.right * velocidad;
        tiempoAcumulado += Time.deltaTime;
        tiempoTotal += Time.deltaTime;
        if (tiempoAcumulado > tiempo)
        {           
            Drop();
        }
    }

    void Drop()
    {
        // Next wait is random between 0.4 and 3 seconds; the first drop waits 2.
        tiempo = Random.Range(.4f, 3);
        tiempoAcumulado = 0;
        // One roll covers both lists: with 3 good and 2 bad items, 0 to 2 pick buenos and 3 or 4
        // pick malos[numero - 3].
        byte numero = (byte)Random.Range(0, buenos.Length + malos.Length);
        if (numero >= buenos.Length)
        {
           
            Instantiate(malos[numero-buenos.Length],transform.position,Quaternion.identity);
        }
        else
        {
            // Good items are spawned turned 90 degrees around z.
            Instantiate(buenos[numero], transform.position,Quaternion.Euler(Vector3.forward*90));
        }
    }

    public void suenaBueno()
    {
        bocina.clip = bueno;
        bocina.Play();
    }
    public void suenaMalo()
    {
        bocina.clip = malo;
        bocina.Play();
    }
}
