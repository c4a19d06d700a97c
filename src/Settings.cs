/*
 * Holds the player's state across the game: clothing names, experience, calories, coins, food
 * stocks, the stored date and the daily calorie limit, mirrored to PlayerPrefs. Awake seeds
 * missing keys with defaults, keeps the object across scene loads and reads clothing and counters;
 * Start drops extra copies, applies the music setting and loads food counts. The Aumenta and
 * Afecta methods only change fields; values reach storage when a Guarda or Pon method writes them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour
{
    /// <summary>
    /// Scene code writes a place number here; PesasTap sets 2.
    /// </summary>
    public byte lugarCasa;
    public bool lugarGym;
    public int puntosExperiencia,
        ingestaDiaria = 1200,
        ingestaCalorica,
        monedas;
    public bool iniciado;
    public string
        accesorio,
        cabello,
        camisa,
        pantalon,
        tenis;

    public byte dia, mes;
    public int ano;

    /// <summary>
    /// Food stocks are bytes, so stored counts above 255 wrap when loaded, for example 300 becomes
    /// 44.
    /// </summary>
    public byte Carne, Leche, Pollo, Huevo, Jitomate, Aguacate, Limon, Manzana, Elote;
    public bool cambioComida;
    /// <summary>
    /// When true, stored progress is reset to defaults before missing keys are seeded.
    /// </summary>
    bool reinicia = false;
    public bool limpiarse;

    /// <summary>
    /// A float here but stored as an int under IngMax; Awake replaces the 1200 initializer with the
    /// stored value.
    /// </summary>
    public float ingestaMax = 1200;
    public float auxiliarComida;
    void Awake()
    {

        if (reinicia)
        {
            reiniciaMarcadores();
        }
        // Seeding comes before the reads below so a first run reads the defaults, such as 250
        // coins, rather than zeros.
        IniciaVariables();
        DontDestroyOnLoad(gameObject);
        camisa = PlayerPrefs.GetString("Camisa");
        accesorio = PlayerPrefs.GetString("Accesorio");
        cabello = PlayerPrefs.GetString("Cabello");
        pantalon = PlayerPrefs.GetString("Pantalon");
        tenis = PlayerPrefs.GetString("Tenis");
        ingestaMax = PlayerPrefs.GetInt("IngMax");

        puntosExperiencia = PlayerPrefs.GetInt("Experiencia");
        ingestaCalorica = PlayerPrefs.GetInt("Calorias");
        monedas = PlayerPrefs.GetInt("Monedas");

        dia = (byte)PlayerPrefs.GetInt("Dia");
        mes = (byte)PlayerPrefs.GetInt("Mes");
        // The year comes from today's date, not from the stored Ano.
        ano = System.DateTime.Today.Year;


    }

    public void guardaComida()
    {
        // Key names match those read in Start, so counts round-trip.
        PlayerPrefs.SetInt("Carne", Carne);
        PlayerPrefs.SetInt("Pollo", Pollo);
        PlayerPrefs.SetInt("Leche", Leche);
        PlayerPrefs.SetInt("Huevo", Huevo);
        PlayerPrefs.SetInt("Jitomate", Jitomate);
        PlayerPrefs.SetInt("Aguacate", Aguacate);
        PlayerPrefs.SetInt("Limon", Limon);
        PlayerPrefs.SetInt("Manzana", Manzana);
        PlayerPrefs.SetInt("Elote", Elote);
    }

    public void PonIngestaMax(int ingMax)
    {
        ingestaMax = ingMax;
        PlayerPrefs.SetInt("IngMax", ingMax);
    }

    // Use this for initialization
    void Start()
    {
        // Overwrites the stored height with 120 on every start.
        PlayerPrefs.SetInt("Altura", 120);
        // The first copy passed this point while it was alone, so only a later copy sees a count
        // above 1 and removes itself; Destroy is deferred, so the rest of this method still runs
        // on that copy.
        if (GameObject.FindGameObjectsWithTag("Settings").Length > 1)
        {
            Destroy(gameObject);
        }
        iniciado = PlayerPrefs.GetInt("Iniciado") == 0 ? false : true;
        // Only a stored 1 enables music; any other value mutes the AudioSource on the object named
        // Settings.
        bool activo = PlayerPrefs.GetInt("Musica") == 1 ? true : false;
        GameObject.Find("Settings").GetComponent<AudioSource>().mute = !activo;

        Carne = (byte)PlayerPrefs.GetInt("Carne");
        Leche = (byte)PlayerPrefs.GetInt("Leche");
        Pollo = (byte)PlayerPrefs.GetInt("Pollo");
        Huevo = (byte)PlayerPrefs.GetInt("Huevo");
        Jitomate = (byte)PlayerPrefs.GetInt("Jitomate");
        Aguacate = (byte)PlayerPrefs.GetInt("Aguacate");
        Limon = (byte)PlayerPrefs.GetInt("Limon");
        Manzana = (byte)PlayerPrefs.GetInt("Manzana");
        Elote = (byte)PlayerPrefs.GetInt("Elote");
    }

    public void ActualizaFecha()
    {
        // Stores today's day, month and year in both fields and PlayerPrefs.
        dia = (byte)System.DateTime.Today.Day;
        mes = (byte)System.DateTime.Today.Month;
        ano = System.DateTime.Today.Year;

        PlayerPrefs.SetInt("Dia", dia);
        PlayerPrefs.SetInt("Mes", mes);
        PlayerPrefs.SetInt("Ano", ano);
    }
    public void AfectaExperiencia(int diferencia)
    {
        puntosExperiencia += diferencia;
        // Experience never goes below 0 in memory: 5 plus -8 gives 0.
        if (puntosExperiencia < 0)
        {
            puntosExperiencia = 0;
        }
    }
    public void AumentaCalorias(int calorias)
    {
        // No limit is applied, and nothing is saved until GuardaCalorias.
        ingestaCalorica += calorias;
    }
    public void AumentaMonedas(int money)
    {
        monedas += money;
    }
    public void GuardaMonedas()
    {
        PlayerPrefs.SetInt("Monedas", monedas);
    }
    public void GuardaExperiencia()
    {
        // Clamps again before saving, so storage never receives a negative value.
        if (puntosExperiencia < 0)
        {
            puntosExperiencia = 0;
        }
        PlayerPrefs.SetInt("Experiencia", puntosExperiencia);
    }
    public void GuardaCalorias()
    {
        PlayerPrefs.SetInt("Calorias", ingestaCalorica);
    }

    void IniciaVariables()
    {
        // Each block writes defaults only when its first key is missing, so keys in one block go
        // together: a stored TutCuarto also skips TutCocina and TutGym.
        if (!PlayerPrefs.HasKey("Iniciado"))
        {
            PlayerPrefs.SetInt("Iniciado", 0);
        }
        if (!PlayerPrefs.HasKey("Email"))
        {
            PlayerPrefs.SetString("Email", string.Empty);
        }
        if (!PlayerPrefs.HasKey("Altura"))
        {
            PlayerPrefs.SetInt("Altura", 120);
        }
        if (!PlayerPrefs.HasKey("Sexo"))
        {
            PlayerPrefs.SetInt("Sexo", 0);
        }
        if (!PlayerPrefs.HasKey("Peso"))
        {
            PlayerPrefs.SetInt("Peso", 22);
        }
        if (!PlayerPrefs.HasKey("Color"))
        {
            // Stored without the leading hash; ponRopa adds it before parsing this as an HTML
            // color.
            PlayerPrefs.SetString("Color", "FDE5CCFF");
        }
        if (!PlayerPrefs.HasKey("TutCuarto"))
        {
            PlayerPrefs.SetInt("TutCuarto", 0);
            PlayerPrefs.SetInt("TutCocina", 0);
            PlayerPrefs.SetInt("TutGym", 0);
        }
        if (!PlayerPrefs.HasKey("TutPlato"))
        {
            PlayerPrefs.SetInt("TutPesas", 0);
            PlayerPrefs.SetInt("TutCaminadora", 0);
            PlayerPrefs.SetInt("TutPlato", 0);
            PlayerPrefs.SetInt("TutPenales", 0);
            PlayerPrefs.SetInt("TutGranja", 0);
        }
        if (!PlayerPrefs.HasKey("Musica"))
        {
            PlayerPrefs.SetInt("Musica", 1);
            PlayerPrefs.SetInt("Audio", 1);
        }
        if (!PlayerPrefs.HasKey("Calorias"))
        {
            PlayerPrefs.SetInt("Calorias", 0);
            PlayerPrefs.SetInt("Experiencia", 0);
            // New players start with 250 coins.
            PlayerPrefs.SetInt("Monedas", 250);
        }
        if (!PlayerPrefs.HasKey("Dia"))
        {
            PlayerPrefs.SetInt("Dia", System.DateTime.Today.Day);
            PlayerPrefs.SetInt("Mes", System.DateTime.Today.Month);
            PlayerPrefs.SetInt("Ano", System.DateTime.Today.Year);
        }
        if (!PlayerPrefs.HasKey("IngMax"))
        {
            PlayerPrefs.SetInt("IngMax", 1200);
        }
        if (!PlayerPrefs.HasKey("Carne"))
        {
            PlayerPrefs.SetInt("Carne", 0);
            PlayerPrefs.SetInt("Pollo", 0);
            PlayerPrefs.SetInt("Leche", 0);
            PlayerPrefs.SetInt("Huevo", 0);
            PlayerPrefs.SetInt("Jitomate", 0);
            PlayerPrefs.SetInt("Aguacate", 0);
            PlayerPrefs.SetInt("Limon", 0);
            PlayerPrefs.SetInt("Manzana", 0);
            PlayerPrefs.SetInt("Elote", 0);
        }
        if (!PlayerPrefs.HasKey("Datos"))
        {
            PlayerPrefs.SetInt("Datos", 0);
        }
        if (!PlayerPrefs.HasKey("Nivel"))
        {
            PlayerPrefs.SetInt("Nivel", 1);
        }
        if (!PlayerPrefs.HasKey("Nombre"))
        {
            PlayerPrefs.SetString("Nombre", string.Empty);
        }
    }

    void reiniciaMarcadores()
    {
        // Resets the keys IniciaVariables seeds except food counts, Datos, Nivel and Nombre, which
        // keep their stored values; clothing keys are also left as they are.
        PlayerPrefs.SetInt("Iniciado", 0);
        PlayerPrefs.SetString("Email", string.Empty);
        PlayerPrefs.SetInt("Altura", 120);
        PlayerPrefs.SetInt("Sexo", 0);
        PlayerPrefs.SetInt("Peso", 22);
        PlayerPrefs.SetString("Color", "FDE5CCFF");
        PlayerPrefs.SetInt("TutCuarto", 0);
        PlayerPrefs.SetInt("TutCocina", 0);
        PlayerPrefs.SetInt("TutGym", 0);
        PlayerPrefs.SetInt("TutPesas", 0);
        PlayerPrefs.SetInt("TutCaminadora", 0);
        PlayerPrefs.SetInt("TutPlato", 0);
        PlayerPrefs.SetInt("TutPenales", 0);
        PlayerPrefs.SetInt("TutGranja", 0);
        PlayerPrefs.SetInt("Musica", 1);
        PlayerPrefs.SetInt("Audio", 1);
        PlayerPrefs.SetInt("Calorias", 0);
        PlayerPrefs.SetInt("Experiencia", 0);
        PlayerPrefs.SetInt("Monedas", 250);
        PlayerPrefs.SetInt("Dia", System.DateTime.Today.Day);
        PlayerPrefs.SetInt("Mes", System.DateTime.Today.Month);
        PlayerPrefs.SetInt("Ano", System.DateTime.Today.Year);
        PlayerPrefs.SetInt("IngMax", 1200);
    }
    public void ponRopaInicial(byte sexo)
    {
        // Sexo 0 picks the first outfit and any other value the second; PlayerPrefs and fields are
        // both set so they match without another Awake.
        if (sexo == 0)
        {
            PlayerPrefs.SetString("Cabello", "CABELLO_01_a");
            PlayerPrefs.SetString("Accesorio", "nada");
            PlayerPrefs.SetString("Tenis", "ZAPATOS_02_a");
            PlayerPrefs.SetString("Camisa", "CAMISA_01");
            PlayerPrefs.SetString("Pantalon", "PANTALONES_03");
            camisa = "CAMISA_01";
            accesorio = "nada";
            cabello = "CABELLO_01_a";
            pantalon = "PANTALONES_03";
            tenis = "ZAPATOS_02_a";
        }

        else
        {
            PlayerPrefs.SetString("Cabello", "CABELLO01_S");
            PlayerPrefs.SetString("Accesorio", "nada");
            PlayerPrefs.SetString("Tenis", "ZAPATO_02_S");
            PlayerPrefs.SetString("Camisa", "VESTIDO_02");
            PlayerPrefs.SetString("Pantalon", "PANTALON_01_ELLA");
            camisa = "VESTIDO_02";
            accesorio = "nada";
            cabello = "CABELLO01_S";
            pantalon = "PANTALON_01_ELLA";
            tenis = "ZAPATO_02_S";
        }
    }
}
