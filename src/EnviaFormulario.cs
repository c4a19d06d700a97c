/*
 * Validates a registration form in two variants, stores the entered values in PlayerPrefs and then
 * loads the "video2" scene. MandaFormulario checks every field through checaCampos, copies the
 * values into a WWWForm and PlayerPrefs, posts the form only the first time, and sets the starting
 * clothes through Settings. MandaForm2 checks only the name and the acceptance toggle, destroys
 * the character objects, and stores the name and the slider weight. The shared correcto flag must
 * be set to true before each checker runs, because the checkers can only clear it. eligeColor
 * separately stores the chosen skin tone as a hex string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnviaFormulario : MonoBehaviour
{
    public Text Nombre, Mail, Telefono, Altura, Peso, Edad, NombreP, MailP, TelefonoP, sexoP, AlturaP, PesoP, EdadP, aceptoT;
    public Dropdown Sexo;
    public Toggle acepto;
    /// <summary>
    /// Pass flag for the current submit: callers set it to true, and any failed check in
    /// checaCampos or checaCampos2 sets it to false.
    /// </summary>
    private bool correcto = true;
    private byte color;
    public GameObject[] tonos;
    public GameObject fondoTono;
    public GameObject overseer;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MandaForm2()
    {
        // Without this reset, one failed attempt would leave correcto false and block every later
        // submit.
        correcto = true;
        checaCampos2();
        if (correcto)
        {
            PlayerPrefs.SetInt("Iniciado", 1);
            DestruyePersonaje();
            PlayerPrefs.SetString("Nombre", Nombre.text);
            // The cast truncates the slider value, so 72.8 is stored as 72.
            PlayerPrefs.SetInt("Peso", (int)GameObject.Find("SliderPeso").GetComponent<Slider>().value);
            SceneManager.LoadScene("video2");
        }
    }

    public void DestruyePersonaje()
    {
        // Instantiated copies get the suffix "(Clone)" by default, which is why the overseer is
        // looked up under that name.
        Destroy(GameObject.Find("Overseer(Clone)"));
        Destroy(GameObject.Find("Personaje"));
    }

    void checaCampos2()
    {
        // Only the labels of failed fields turn red, and these labels are not set back here,
        // unlike sexoP and aceptoT.
        if (Nombre.text == string.Empty)
        {
            correcto = false;
            NombreP.color = Color.red;
        }
        // When the toggle is on, its warning label gets alpha 0, which makes it invisible.
        if (!acepto.isOn)
        {
            aceptoT.color = Color.red;
            correcto = false;
        }
        else
            aceptoT.color = new Color(0, 0, 0, 0);
    }

    public void MandaFormulario()
    {
        correcto = true;
        checaCampos();
        if (correcto)
        {
            WWWForm web = new WWWForm();
            web.AddField("name", Nombre.text);
            web.AddField("mail", Mail.text);
            PlayerPrefs.SetString("Email", Mail.text);
            web.AddField("phone", Telefono.text);
            // Dropdown option 0 is rejected by checaCampos, so storing value - 1 makes the saved
            // index start at 0. For example, option 2 is saved as 1.
            web.AddField("gender", Sexo.value);
            PlayerPrefs.SetInt("Sexo", Sexo.value - 1);
            web.AddField("height", Altura.text);
            // int.Parse throws on text that is not an integer, such as "1.75", which ends the
            // method before the scene loads. Empty text has already been rejected.
            PlayerPrefs.SetInt("Altura", int.Parse(Altura.text));
            web.AddField("weight", Peso.text);
            PlayerPrefs.SetInt("Peso", int.Parse(Peso.text));
            web.AddField("age", Edad.text);
            PlayerPrefs.SetInt("Iniciado", 1);
            // GetInt returns 0 for a missing key, so the form is posted only while "Datos" is
            // unset or 0.
            if (PlayerPrefs.GetInt("Datos") == 0)
            {
                // The request starts without its reply being read, and "Datos" is set right after
                // the request starts, whatever the reply.
                new WWW("https://forms.example/ws/ws.php", web);
                PlayerPrefs.SetInt("Datos", 1);
            }
            // This receives the same zero-based index that was saved under "Sexo".
            GameObject.Find("Settings").GetComponent<Settings>().ponRopaInicial((byte)(Sexo.value - 1));
            SceneManager.LoadScene("video2");
        }
    }
    /// <summary>
    /// Loads the next scene without checking or storing anything.
    /// </summary>
    public void saltaRegistro()
    {
        SceneManager.LoadScene("video2");
    }

    void checaCampos()
    {
        if (Nombre.text == string.Empty)
        {
            correcto = false;
            NombreP.color = Color.red;
        }
        // Value 0 counts as no choice. The label turns black again once a real option is picked.
        if (Sexo.value == 0)
        {
            correcto = false;
            sexoP.color = Color.red;
        }
        else
            sexoP.color = Color.black;
        if (Altura.text == string.Empty)
        {
            correcto = false;
            AlturaP.color = Color.red;
        }
        if (Peso.text == string.Empty)
        {
            correcto = false;
            PesoP.color = Color.red;
        }
        if (Edad.text == string.Empty)
        {
            correcto = false;
            EdadP.color = Color.red;
        }
        if (!acepto.isOn)
        {
            aceptoT.color = Color.red;
            correcto = false;
        }
        else
            aceptoT.color = new Color(0, 0, 0, 0);
    }
    public void eligeColor(int tono)
    {
        // tono indexes tonos, so a value outside the array throws before anything is stored.
        color = (byte)tono;
        // Copies the swatch's anchors so the highlight background covers the chosen swatch.
        fondoTono.GetComponent<RectTransform>().anchorMin = tonos[tono].GetComponent<RectTransform>().anchorMin;
        fondoTono.GetComponent<RectTransform>().anchorMax = tonos[tono].GetComponent<RectTransform>().anchorMax;
        // Each channel, from 0 to 1, is scaled by 255 and truncated to two hex digits. For
        // example, r = 0.5 gives 127, which is "7F".
        int bit = (int)(tonos[tono].GetComponent<Image>().color.r * 255);
        string colorTono = bit.ToString("X2");
        bit = (int)(tonos[tono].GetComponent<Image>().color.g * 255);
        colorTono += bit.ToString("X2");
        bit = (int)(tonos[tono].GetComponent<Image>().color.b * 255);
        colorTono += bit.ToString("X2");
        // Alpha is always written as "FF". A swatch of (1, 0.5, 0) is stored as "FF7F00FF".
        colorTono += "FF";
        PlayerPrefs.SetString("Color", colorTono);
    }
}
