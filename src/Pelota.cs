/*
 * Ball for a brick-breaking game. It rests on the Player until a click launches it upward. It hits
 * blocks tagged "Malo" and plays sounds on those hits and on hits with the player. Falling into
 * "Finish" costs a life and resets the ball, and the fifth loss destroys it. Side walls and the
 * ceiling are triggers, so the ball's velocity is reflected in code.
 */
using UnityEngine;

public class Pelota : MonoBehaviour
{
    /// <summary>
    /// velocidadX is 0, so the launch force of (0, 300) sends the ball straight up.
    /// </summary>
    private float velocidadX, velocidadY = 300;
    private Rigidbody2D rb;
    public AudioClip golpeBloque, muerte, jugador;
    private AudioSource bocina;
    private bool empezado, arriba;
    private byte vidas = 5;

    // Use this for initialization
    void Start()
    {
        bocina = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!empezado)
            if (Input.GetMouseButtonDown(0))
            {
                empezado = true;
                lanzaBola();
            }
        // The K key overrides the ball's velocity with 5 units per second to the right.
        if (Input.GetKeyDown(KeyCode.K))
        {
            rb.velocity = Vector2.right * 5;

        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Malo")
        {
            col.gameObject.GetComponent<BloqueArkanoid>().golpe();
            bocina.clip = golpeBloque;
            bocina.Play();
        }
        if (col.gameObject.tag == "Player")
        {
            bocina.clip = jugador;
            bocina.Play();
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Finish")
        {
            GameObject.Find("Player").GetComponent<mueveConDedo>().golpe();
            bocina.clip = muerte;

            // Lives go from 5 down, and the ball is destroyed when they reach 0, so the byte never
            // wraps.
            vidas--;
            empezado = false;
            bocina.Play();
            if (vidas > 0)
                reiniciaBola();
            else
                Destroy(gameObject);
        }
        if (col.gameObject.tag == "pared")
        {
            // Reverses x. The vertical direction is recorded in arriba so that a purely horizontal
            // ball can be nudged.
            rb.velocity = new Vector2(rb.velocity.x * -1, rb.velocity.y);
            // When y velocity is exactly 0, it gets 0.7 in the last recorded vertical direction,
            // so the ball cannot bounce sideways forever.
            if (rb.velocity.y > 0)
                arriba = true;
            else
                if (rb.velocity.y < 0)
                arriba = false;
            else
                if (arriba)
                rb.velocity += Vector2.up * 0.7f;
            else
                rb.velocity -= Vector2.up * 0.7f;
        }
        if (col.gameObject.tag == "techo")
        {
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * -1);
        }
    }

    public void reiniciaBola()
    {
        empezado = false;
        // Parented 0.3 units above the paddle so it moves with the paddle until the next launch.
        transform.SetParent(GameObject.Find("Player").transform);
        transform.localPosition = Vector3.up * 0.3f;
        rb.velocity = Vector3.zero;
    }
    void lanzaBola()
    {
        // Acts only when empezado is set, which Update does just before calling this.
        if (empezado)
        {
            rb.velocity = Vector3.zero;
            rb.AddForce(new Vector2(velocidadX, velocidadY));
            transform.SetParent(null);
        }
    }

}
