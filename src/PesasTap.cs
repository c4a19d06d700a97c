/*
 * Runs a tap-to-fill weightlifting bar: the attached Image's RectTransform anchorMax.x is the fill
 * level, drained every frame in Update and raised by 0.2 per valid tap from UI buttons through
 * checaBotones or from the K and L keys through checaAux. When the fill reaches 1 it is clamped,
 * the round is marked finished, a coin is added through Settings, the face and a bicep animation
 * change, and every fourth completion adds experience. Taps stay ignored until the bar has drained
 * back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PesasTap : MonoBehaviour
{
    public Animator anim;
    /// <summary>
    /// derecha remembers which side must be tapped next, terminado blocks taps until the bar
    /// empties, and ladoBicep alternates the arm animated on each completion.
    /// </summary>
    bool derecha, terminado, ladoBicep;
    AudioSource bocina;
    public AudioClip clip;
    GameObject settings;
    byte repeticiones;


    /// <summary>
    /// velocidad is the drain in anchor units per second and aumenta the gain per tap, so a full
    /// bar empties in 1 / 0.8 = 1.25 seconds.
    /// </summary>
    float velocidad = 0.8f,
        aumenta = 0.2f;
    // Use this for initialization
    void Start()
    {
        settings = GameObject.Find("Settings");
        settings.GetComponent<Settings>().lugarCasa = 2;
        anim = GameObject.Find("Personaje").transform.GetChild(0).GetComponent<Animator>();
        anim.SetFloat("Speed", 0);
        bocina = GameObject.Find("Pesas").GetComponent<AudioSource>();
        GameObject[] pesas = GameObject.FindGameObjectsWithTag("Pesa");
        foreach(GameObject go in pesas)
        {
            // Each Pesa-tagged object gets a fresh PESA copy as a child with identity local
            // position, rotation and scale, so it sits exactly on the placeholder.
            GameObject ga = Instantiate((GameObject)Resources.Load("PESA"), Vector3.zero, Quaternion.identity);
            ga.transform.parent = go.transform;
            ga.transform.localScale = Vector3.one;
            ga.transform.localPosition = Vector3.zero;
            ga.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }

    void Update()
    {

        if (GetComponent<RectTransform>().anchorMax.x > 0)
        {
            // Draining stops once x is not above 0, so the final step can leave x slightly below
            // 0.
            GetComponent<RectTransform>().anchorMax -= Vector2.right * velocidad * Time.deltaTime;
            if (GetComponent<RectTransform>().anchorMax.x >= 0.5f)
            {
                // Upper half goes from yellow to green: at x = 0.75 red is 1 - 0.25 * 2 = 0.5 with
                // green 1.
                GetComponent<Image>().color = new Color(1 - (GetComponent<RectTransform>().anchorMax.x - 0.5f) * 2, 1, 0, 1);
            }
            else
            {
                // Lower half goes from red to yellow: at x = 0.25 green is 0.5 with red 1.
                GetComponent<Image>().color = new Color(1, GetComponent<RectTransform>().anchorMax.x * 2, 0, 1);
            }

        }
        else
        {
            // An empty bar ends the finished state so taps count again, and face 2 is shown.
            terminado = false;
            GameObject.Find("Personaje").GetComponent<ponRopa>().cambiaCara(2);
        }
        checaAux();
    }



    public void checaBotones(bool derecho)
    {
        if (!terminado)
        {
            // A tap counts only on the side opposite the last counted one; derecha starts false,
            // so the first counted tap is the left button, then only right, and so on.
            if (derecho)
            {
                if (derecha)
                {
                    derecha = false;
                    GetComponent<RectTransform>().anchorMax += Vector2.right * aumenta;
                }
            }
            else
            {
                if (!derecha)
                {
                    derecha = true;
                    GetComponent<RectTransform>().anchorMax += Vector2.right * aumenta;
                }
            }
        }
        if (GetComponent<RectTransform>().anchorMax.x >= 1)
        {
            // Clamping to exactly 1 makes the drain start from full, and terminado stops further
            // growth so this reward runs once per fill.
            GetComponent<RectTransform>().anchorMax = Vector2.one;
            terminado = true;
            GameObject.Find("Personaje").GetComponent<ponRopa>().cambiaCara(6);
            settings.GetComponent<Settings>().AumentaMonedas(1);
            // After 4 completions the counter returns to 0 and experience rises by 1 here.
            repeticiones++;
            if(repeticiones >= 4)
            {
                repeticiones = 0;
                settings.GetComponent<Settings>().AfectaExperiencia(1);
            }
            bocina.Play();
            // Flipping before the check makes the first completion play BicepDer and the next
            // BicepIzq.
            ladoBicep = !ladoBicep;
            if (ladoBicep)
            {
                anim.SetTrigger("BicepDer");
            }
            else
            {
                anim.SetTrigger("BicepIzq");
            }
        }
    }

    void checaAux()
    {
        if (!terminado)
        {
            // K and L each add aumenta with no alternation rule, unlike the buttons.
            if (Input.GetKeyDown("k"))
            {
                GetComponent<RectTransform>().anchorMax += Vector2.right * aumenta;

            }
            if (Input.GetKeyDown("l"))
            {
                GetComponent<RectTransform>().anchorMax += Vector2.right * aumenta;

            }
        }
        // Same completion path as checaBotones, except every fourth completion grants 100
        // experience.
        if (GetComponent<RectTransform>().anchorMax.x >= 1)
        {
            GetComponent<RectTransform>().anchorMax = Vector2.one;
            terminado = true;
            GameObject.Find("Personaje").GetComponent<ponRopa>().cambiaCara(6);
            settings.GetComponent<Settings>().AumentaMonedas(1);
            repeticiones++;
            if (repeticiones >= 4)
            {
                repeticiones = 0;
                settings.GetComponent<Settings>().AfectaExperiencia(100);
            }
            bocina.Play();
            ladoBicep = !ladoBicep;
            if (ladoBicep)
            {
                anim.SetTrigger("BicepDer");
            }
            else
            {
                anim.SetTrigger("BicepIzq");
            }
        }
    }
}
