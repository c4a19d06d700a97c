/*
 * Drives a house screen of rooms placed side by side, each 1080 units wide. lugar is the room
 * index, and the panel's RectTransform offsets are set to lugar * -1080 to show that room.
 * CambiaEscenario maps a button name to a room and, through checaDiferencia and mueveDer, starts
 * the BrincaASala slide. The slide clears estatico until it arrives, so further requests are
 * ignored. On arrival the character either faces front or, in room 2, turns and walks down; the
 * class also builds the character in Awake and moves the closet panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CambiaSala : MonoBehaviour {

    /// <summary>
    /// Base slide speed, which BrincaASala multiplies by lado, so a two-room jump moves twice as
    /// fast as a one-room jump.
    /// </summary>
    public float velocidad = 600;
    private GameObject nino;
    /// <summary>
    /// Signed slide step: a negative value moves the panel left toward higher room indices, and its
    /// size scales the speed.
    /// </summary>
    private sbyte lado;
    /// <summary>
    /// Index of the room being shown or slid to; Start overwrites it from Settings.lugarCasa.
    /// </summary>
    private byte lugar = 1;
    /// <summary>
    /// False while a room slide is in progress; CambiaEscenario does nothing until it is true
    /// again.
    /// </summary>
    private bool estatico = true;
    private bool aux, cambioDia;
    public GameObject Botones;
    private Animator anim;
    public GameObject Closet;
    /// <summary>
    /// Closet section last opened by bajaClo, kept so subeCloset can hide the same child.
    /// </summary>
    private string activado = "Camisas";
    private GameObject tutorial;
    private GameObject settings;
    private byte sexo;
    private IEnumerator coroutine;
    private bool abajo;


    // Use this for initialization
    private void Awake()
    {
        // Sexo selects both the Resources folder of the character prefab and the prefix of the
        // closet child names.
        sexo = (byte)PlayerPrefs.GetInt("Sexo");
        // When the room tutorial flag is zero, the starting outfit is applied first.
        if (PlayerPrefs.GetInt("TutCuarto") == 0)
        {
            GameObject.Find("Settings").GetComponent<Settings>().ponRopaInicial(sexo);
        }
        // An existing Personaje is reused as it is, without resizing.
        if (GameObject.Find("Personaje") == null)
        {
            var a = (GameObject)Instantiate(Resources.Load(sexo + "/Personaje"), Vector3.zero, Quaternion.identity);
            a.name = "Personaje";
            a.transform.position = new Vector3(0.0f, -28f, 90);
            a.transform.rotation = Quaternion.Euler(Vector3.up * 180);
            float estatura = 1.2f;
            var peso = (byte)PlayerPrefs.GetInt("Peso");
            float imc = peso / (estatura * estatura);
            var multX = 0f;
            var multZ = 0f;
            if (imc < 16) { imc = 16f; }
            if (imc > 40) { imc = 40f; }
            float resta;
            // Peso is divided by 1.2 squared and clamped to 16..40. Below 22.5 the body narrows
            // and the inner part widens, and above it the reverse happens. Peso 20 gives 13.9,
            // which clamps to 16: resta is 6.5, width 0.70 and inner 1.40. Peso 58 gives 40.3,
            // which clamps to 40: resta is 17.5, width 1.50 and inner 0.70.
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
            a.transform.GetChild(0).transform.localScale = new Vector3(1 + resta * multX, 1, 1 + resta * multX);
            // This is a fixed child-index path into the prefab hierarchy, so reordering the
            // prefab's children changes which part is scaled.
            a.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(1).transform.localScale =
                new Vector3(1 + multZ * resta, 1, 1 + multZ * resta);
        }
    }

    // Use this for initialization
    void Start () {

        // The three Guarda methods on Settings are called each time this scene starts.
        settings = GameObject.Find("Settings");
        settings.GetComponent<Settings>().GuardaMonedas();
        settings.GetComponent<Settings>().GuardaExperiencia();
        settings.GetComponent<Settings>().GuardaCalorias();
        tutorial = GameObject.Find("Tutorial");
        Closet = GameObject.Find("Closet");
        nino = GameObject.Find("Personaje");
        anim = nino.transform.GetChild(0).GetComponent<Animator>();
        anim.SetFloat("Speed", 0);
        // The room was set earlier through ChangeScene.regresaEnLugar; lugar 1, for example, puts
        // both offsets at x -1080.
        lugar = GameObject.Find("Settings").GetComponent<Settings>().lugarCasa;
        GetComponent<RectTransform>().offsetMin = new Vector3(lugar * -1080, 0, 1000);
        GetComponent<RectTransform>().offsetMax = new Vector3(lugar * -1080, 0, 1000);
        // Room 2 shows the character at its lower spot facing y 0, the pose that mueve(true) and
        // voltea(true) leave it in.
        if(lugar == 2)
        {
            nino.transform.localPosition = new Vector3(0,-90f,90f);
            nino.transform.eulerAngles = Vector3.zero;
        }
        //Estás sucio
        if (GameObject.Find("Settings").GetComponent<Settings>().limpiarse)
        {
            anim.SetTrigger("Limpiarse");
            nino.GetComponent<ponRopa>().cambiaCara(0);
            GameObject.Find("Settings").GetComponent<Settings>().limpiarse = false;
        }
        
        // Removes the first child of every Pesa-tagged object when the scene is entered.
        GameObject[] pesitas = GameObject.FindGameObjectsWithTag("Pesa");
        foreach(GameObject a in pesitas)
        {
            if (a.transform.childCount > 0)
            {
                Destroy(a.transform.GetChild(0).gameObject);
            }
        }
        if (settings.GetComponent<Settings>().cambioComida)
        {
            settings.GetComponent<Settings>().guardaComida();
        }
    }

    /// <summary>
    /// Maps "alimentos" to room 1, "ejercicio" to room 2 and "ropa" to room 0; other strings, and
    /// any call made while estatico is false, are ignored.
    /// </summary>
    public void CambiaEscenario(string cambia)
    {
        if (estatico)
        {
            switch (cambia)
            {
                case "alimentos":
                    // Shows the tutorial page when the Tutorial flag for this room is still false.
                    if (!tutorial.GetComponent<Tutorial>().cocina)
                    {
                        GameObject.Find("Tutorial").GetComponent<Tutorial>().ponTutorial(1);
                    }
                    StopAllCoroutines();
                    checaDiferencia(1);
                    nino.transform.GetChild(0).GetComponent<Animator>().SetFloat("Speed", 0f);
                    // When leaving room 2, the character is turned back to y 180 and raised to y
                    // -28.
                    if (nino.transform.eulerAngles.y != 180)
                    {
                        coroutine = voltea(false);
                        StartCoroutine(coroutine);
                    }
                    if (nino.transform.localPosition.y < -28.3f)
                    {
                        coroutine = mueve(false);
                        StartCoroutine(coroutine);
                    }
                    break;
                case "ejercicio":
                    if (!tutorial.GetComponent<Tutorial>().gym)
                    {
                        GameObject.Find("Tutorial").GetComponent<Tutorial>().ponTutorial(2);
                    }
                    checaDiferencia(2);
                    // Any spawned food set is destroyed and GeneraAlimento.creados is reset, so
                    // food can be generated again.
                    if (GameObject.Find("Comidas(Clone)") != null)
                    {
                        Destroy(GameObject.Find("Comidas(Clone)").gameObject);
                        GameObject.Find("Alimentos").GetComponent<GeneraAlimento>().creados = false;
                    }
                    break;
                case "ropa":
                    StopAllCoroutines();
                    checaDiferencia(0);
                    if (GameObject.Find("Comidas(Clone)") != null)
                    {
                        Destroy(GameObject.Find("Comidas(Clone)").gameObject);
                        GameObject.Find("Alimentos").GetComponent<GeneraAlimento>().creados = false;
                    }
                    if (nino.transform.eulerAngles.y != 180)
                    {
                        coroutine = voltea(false);
                        StartCoroutine(coroutine);
                    }
                    if (nino.transform.localPosition.y < -28f)
                    {
                        coroutine = mueve(false);
                        StartCoroutine(coroutine);
                    }
                    nino.transform.GetChild(0).GetComponent<Animator>().SetFloat("Speed", 0f);
                    break;
                default:
                    break;

            }
        }
    }

    /// <summary>
    /// The index difference is doubled, so going from lugar 0 to pos 2 gives 4; zero means the
    /// target is already shown and nothing moves.
    /// </summary>
    private void checaDiferencia(byte pos)
    {
        sbyte temporal = (sbyte)((pos - lugar) * 2);
        if (temporal!= 0)
        {
            estatico = false;
            mueveDer(temporal, pos);
        }
    }

    public void CambiaRopa(string cambia)
    {
        GetComponent<AudioSource>().Play();
    }
	
    /// <summary>
    /// Negates move so a higher target index gives a negative lado, commits lugar to the target at
    /// once, and starts BrincaASala.
    /// </summary>
    public void mueveDer(sbyte move, byte pos)
    {
        lado = (sbyte)(-move);
        lugar = pos;
        aux = true;
        coroutine = BrincaASala();
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Every 10 ms the panel shifts by velocidad * lado * deltaTime and the character spins
    /// slightly, until offsetMin.x passes lugar * -1080. For example, lado -4 moves about 2400
    /// units per second left until offsetMin.x is -2160 or less.
    /// </summary>
    private IEnumerator BrincaASala()
    {
        anim.SetTrigger("Salta");
        while (aux)
        {
            yield return new WaitForSeconds(0.01f);
            if (lado < 0)
            {
                if (GetComponent<RectTransform>().offsetMin.x > lugar * -1080)
                {
                    GetComponent<RectTransform>().localPosition += Vector3.right * velocidad * lado * Time.deltaTime;
                    nino.transform.Rotate(Vector3.up * -30 * Time.deltaTime);
                }
                else
                {
                    // Snaps both offsets to the exact room position, which removes any overshoot
                    // from the last step.
                    GetComponent<RectTransform>().offsetMin = new Vector3(lugar *-1080,0, 1000);
                    GetComponent<RectTransform>().offsetMax = new Vector3(lugar * -1080, 0, 1000);
                    aux = false;
                    // estatico is reopened before the arrival turn starts, so room requests are
                    // accepted while the turn runs.
                    if (lugar == 2)
                    {
                        estatico = true;
                        coroutine = voltea(true);
                        StartCoroutine(coroutine);
                        coroutine = mueve(true);
                        StartCoroutine(coroutine);
                        yield return null;
                    }
                    else
                    {
                        estatico = true;
                        coroutine = miraFrente();
                        StartCoroutine(coroutine);
                        yield return null;
                    }
                        
                }
            }

            if (lado > 0) {
                if (GetComponent<RectTransform>().offsetMin.x < lugar * -1080)
                {
                    GetComponent<RectTransform>().localPosition += Vector3.right * velocidad * lado * Time.deltaTime;
                    nino.transform.Rotate(Vector3.up * 30 * Time.deltaTime);
                }
                else
                {
                    GetComponent<RectTransform>().offsetMin = new Vector3(lugar * -1080,0, 1000);
                    GetComponent<RectTransform>().offsetMax = new Vector3(lugar * -1080, 0, 1000);
                    aux = false;
                    if (lugar == 2)
                    {
                        estatico = true;
                        coroutine = voltea(true);
                        StartCoroutine(coroutine);
                        coroutine = mueve(true);
                        StartCoroutine(coroutine);
                        yield return null;
                    }
                    else
                    {
                        estatico = true;
                        coroutine = miraFrente();
                        StartCoroutine(coroutine);
                        yield return null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns the character at 250 degrees per second toward y 180 from whichever side it is on,
    /// then snaps to exactly 180. Starting at exactly 180, it turns one positive step and snaps
    /// back.
    /// </summary>
    private IEnumerator miraFrente()
    {
        bool temp = true;
        bool derecha = false;
        if (nino.transform.eulerAngles.y > 180)
        {
            derecha = true;
        }
        if (nino.transform.eulerAngles.y < 180)
        {
            derecha = false;
        }
        while (temp)
        {
            yield return new WaitForSeconds(0.01f);
            if (derecha)
            {
                nino.transform.Rotate(Vector3.up * -250 * Time.deltaTime);
                if (nino.transform.eulerAngles.y <= 180f)
                {
                    nino.transform.eulerAngles = Vector3.up * 180f;
                    temp = false;
                    yield return null;
                }
            }
            if (!derecha)
            {
                nino.transform.Rotate(Vector3.up * 250 * Time.deltaTime);
                if (nino.transform.eulerAngles.y >= 180f)
                {
                    nino.transform.eulerAngles = Vector3.up * 180f;
                    temp = false;
                    yield return null;
                }
            }
        }
        
    }

    /// <summary>
    /// Always spins in the positive direction at 500 degrees per second and stops inside a window.
    /// With paraAtras the window is near 0 (above 345 or below 20); otherwise it is 165 to 195, and
    /// the exact angle is then snapped. Because it turns before checking, a character already
    /// inside the window stops after one step.
    /// </summary>
    private IEnumerator voltea(bool paraAtras)
    {
        bool temp = true;
        while (temp)
        {
            yield return new WaitForSeconds(0.01f);
            nino.transform.Rotate(Vector3.up * 500 * Time.deltaTime);
            if (paraAtras)
            {
                if (nino.transform.eulerAngles.y > 345 || nino.transform.eulerAngles.y < 20)
                {
                    nino.transform.eulerAngles = Vector3.zero;
                    temp = false;
                    yield return null;
                }
            }
            else
            {
                if (nino.transform.eulerAngles.y > 165)
                {
                    if (nino.transform.eulerAngles.y < 195f)
                    {
                        nino.transform.eulerAngles = Vector3.up * 180f;
                        temp = false;
                        yield return null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the character 100 units per second down to y -90 or up to y -28, then snaps to that
    /// end point with x 0 and z 90.
    /// </summary>
    private IEnumerator mueve(bool paraAbajo)
    {
        bool temp = true;
        while (temp)
        {
            yield return new WaitForSeconds(0.01f);
            if (paraAbajo)
            {
                nino.transform.localPosition -= Vector3.up * Time.deltaTime * 100;
                if (nino.transform.localPosition.y < -90)
                {
                    nino.transform.localPosition = new Vector3(0,-90f,90f);
                    temp = false;
                    yield return null;
                }
            }
            else
            {
                nino.transform.localPosition += Vector3.up * Time.deltaTime * 100;
                if (nino.transform.localPosition.y > -28)
                {
                    nino.transform.localPosition = new Vector3(0, -28f, 90f);
                    temp = false;
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Activates the closet child named sexo followed by bajar, such as "1Camisas", hides Botones
    /// and starts lowering; subeClo must follow to bring Botones back.
    /// </summary>
    public void bajaClo(string bajar)
    {
        Closet.transform.Find(sexo + bajar).transform.gameObject.SetActive(true);
        Botones.SetActive(false);
        activado = bajar;
        coroutine = bajaCloset();
        StartCoroutine(coroutine);
    }
    
    public void subeClo()
    {
        coroutine = subeCloset();
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Moves the closet 7 units down on each 10 ms tick until offsetMin.y is 300 or less.
    /// </summary>
    private IEnumerator bajaCloset()
    {
        bool temp = true;
        while (temp)
        {
            yield return new WaitForSeconds(.01f);
            if (Closet.GetComponent<RectTransform>().offsetMin.y > 300)
            {
                Closet.transform.position += Vector3.down * 7;
            }
            else
            {
                
                temp = false;
                abajo = true;
            }
        }
    }
    
    /// <summary>
    /// Raises the closet 9 units per tick until offsetMin.y reaches 3500, then hides the section
    /// opened by bajaClo and shows Botones again.
    /// </summary>
    private IEnumerator subeCloset()
    {
        bool temp = true;
        while (temp)
        {
            yield return new WaitForSeconds(.01f);
            if (Closet.GetComponent<RectTransform>().offsetMin.y < 3500)
            {
                Closet.transform.position += Vector3.up * 9;
            }
            else
            {
                Closet.transform.Find(sexo + activado).transform.gameObject.SetActive(false);
                Botones.SetActive(true);
                temp = false;
            }
        }
    }
}
