/*
 * Lets the player drag a ball toward the pointer and flick it: while held it eases toward a point
 * at its grab distance from the camera, and on release the last frame's pointer movement becomes
 * its launch velocity. Each ball is thrown once, then replaced through GeneraBalon after a goal,
 * an out trigger or six seconds.
 */
using UnityEngine;

public class DragAndThrow : MonoBehaviour
{
    private bool dragging = false;
    private float distance;
    public float ThrowSpeed;
    public float ArchSpeed;
    public float velocidad;

    Vector2 anterior;
    Vector2 actual;
    Vector2 diferencia;
       
    bool aventado;
    float actualTime = 0;
    float timeDestroy = 6;

    public GameObject particula;

    private void OnMouseDown()
    {
        distance = Vector3.Distance(transform.position, Camera.main.transform.position);
        dragging = true;

        actual = Input.mousePosition;
        anterior = Input.mousePosition;
    }
    void OnMouseUp()
    {
        // A ball already thrown is not thrown again.
        if (aventado) return;
        GetComponent<Rigidbody>().useGravity = true;
        // The pointer delta is divided by 50 in Update, so a 100-pixel upward flick gives 2,
        // adding 2 / 1.5 * ThrowSpeed along z.
        GetComponent<Rigidbody>().velocity += new Vector3(diferencia.x / 1.2f, 0, diferencia.y / 1.5f * ThrowSpeed);
        GetComponent<Rigidbody>().velocity += transform.up * ArchSpeed;

        dragging = false;
        aventado = true;
    }

    private void Update()
    {
        if (dragging && aventado == false)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Vector3 rayPoint = ray.GetPoint(distance);

            // anterior ends with this frame's pointer and actual with the previous one, so
            // diferencia holds only the last frame's motion.
            actual = anterior;
            anterior = Input.mousePosition;

            diferencia = (anterior - actual) / 50;

            transform.position = Vector3.Lerp(transform.position, rayPoint, velocidad * Time.deltaTime);
        }

        if (aventado)
        {
            actualTime += Time.deltaTime;

            if (actualTime >= timeDestroy)
            {
                Destroy(gameObject);
                GameObject.Find("GeneraBalones").GetComponent<GeneraBalon>().nuevoBalon();
            }                
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Gol")
        {
            // A goal plays the GeneraBalones sound and reports the goal after requesting the next
            // ball.
            Instantiate(particula, this.transform.position, Quaternion.identity);
            GameObject.Find("GeneraBalones").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
            GameObject.Find("GeneraBalones").GetComponent<GeneraBalon>().nuevoBalon();

            GameObject.Find("GeneraBalones").GetComponent<GeneraBalon>().golAnotado();
        }

        if(other.tag == "Fuera")
        {
            Destroy(gameObject);
            GameObject.Find("GeneraBalones").GetComponent<GeneraBalon>().nuevoBalon();
        }
    }
   
}
