/*
 * Shows a sequence of onboarding tutorial messages in a panel that slides in from the right, and
 * records in PlayerPrefs which tutorials have been finished. On start, the stored flags are read
 * and, unless it is already done, the tutorial chosen by iniciar is opened. ponTutorial loads that
 * tutorial's lines, shows the first and starts the slide-in coroutine. Each avanzaTut call shows
 * the next line; past the last one, it slides the panel out, resets the line counter and saves the
 * finished flag. Tutorial indices 0–7 map to the same flags in both switches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public GameObject tutorial;
    /// <summary>
    /// Set to true once the slide-in has reached its resting place.
    /// </summary>
    private bool abajo = false;
    public GameObject andrea;

    /// <summary>
    /// Lines of the tutorial currently shown; replaced on every ponTutorial call.
    /// </summary>
    private string[] aux;
    public Text texto;
    /// <summary>
    /// Limits the Inspector slider to 4–20; this is the per-step movement of the slide coroutines.
    /// </summary>
    [Range(4, 20)]
    public byte velocidad = 7;

    /// <summary>
    /// Index 0–7 of the open tutorial, kept so avanzaTut knows which completion flag to save.
    /// </summary>
    private int tutorialActivo = 0;
    /// <summary>
    /// Index into aux of the line on screen. It is reset to 0 only when a tutorial finishes, not
    /// when one opens.
    /// </summary>
    private byte numTut;

    public bool cuarto, cocina, gym;
    private bool plato, pesas, caminadora, penales, granja;

    /// <summary>
    /// Tutorial index that Start checks and opens, typically set per scene in the Inspector.
    /// </summary>
    public byte iniciar;

    /// <summary>
    /// Holds whichever slide coroutine was started last. Slide-in and slide-out share this field.
    /// </summary>
    IEnumerator coroutine;

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so on a first run every flag reads false and every
        // tutorial counts as unseen.
        cuarto = PlayerPrefs.GetInt("TutCuarto")==1?true:false;
        cocina = PlayerPrefs.GetInt("TutCocina") == 1 ? true : false;
        gym = PlayerPrefs.GetInt("TutGym") == 1 ? true : false;

        plato = PlayerPrefs.GetInt("TutPlato") == 1 ? true : false;
        pesas = PlayerPrefs.GetInt("TutPesas") == 1 ? true : false;
        caminadora = PlayerPrefs.GetInt("TutCaminadora") == 1 ? true : false;
        penales = PlayerPrefs.GetInt("TutPenales") == 1 ? true : false;
        granja = PlayerPrefs.GetInt("TutGranja") == 1 ? true : false;

        switch (iniciar)
        {
            // Only cases 0 and 3–7 open a tutorial from Start. Indices 1 and 2 never do, although
            // they can still be completed through avanzaTut.
            case 0:
                if (!cuarto)
                {
                    ponTutorial(iniciar);
                }
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                if (!plato)
                {
                    ponTutorial(iniciar);
                };
                break;
            case 4:
                if (!pesas)
                {
                    ponTutorial(iniciar);
                }
                break;
            case 5:
                if (!caminadora)
                {
                    ponTutorial(iniciar);
                }
                break;
            case 6:
                if (!penales)
                {
                    ponTutorial(iniciar);
                }
                break;
            case 7:
                if (!granja)
                {
                    ponTutorial(iniciar);
                }
                break;


        }
    }

  

    /// <summary>
    /// Advances one line per call. Example: tutorial 5 has one line, so the first call raises
    /// numTut to 1, 1 &gt;= 1 holds, and the panel closes at once.
    /// </summary>
    public void avanzaTut()
    {

        numTut++;
        if (numTut >= aux.Length)
        {
            // The flag is saved after the slide-out starts. The coroutine only moves the panel and
            // never deactivates it.
            salVentana();
            numTut = 0;
            switch (tutorialActivo)
            {
                case 0:
                    cuarto = true;
                    PlayerPrefs.SetInt("TutCuarto", 1);
                    break;
                case 1:
                    cocina = true;
                    PlayerPrefs.SetInt("TutCocina", 1);
                    break;
                case 2:
                    gym = true;
                    PlayerPrefs.SetInt("TutGym", 1);
                    break;
                case 3:
                    plato = true;
                    PlayerPrefs.SetInt("TutPlato", 1);
                    break;
                case 4:
                    pesas = true;
                    PlayerPrefs.SetInt("TutPesas", 1);
                    break;
                case 5:
                    caminadora = true;
                    PlayerPrefs.SetInt("TutCaminadora", 1);
                    break;
                case 6:
                    penales = true;
                    PlayerPrefs.SetInt("TutPenales", 1);
                    break;
                case 7:
                    granja = true;
                    PlayerPrefs.SetInt("TutGranja", 1);
                    break;

            }

        }
        else
        {
            // Reached only while numTut is still a valid index into aux.
            texto.text = aux[numTut];

        }
    }

    /// <summary>
    /// Opens tutorial numTutAc (0–7). The panel must be active before the coroutine runs, because
    /// the coroutine reads the panel's RectTransform.
    /// </summary>
    public void ponTutorial(int numTutAc)
    {
        tutorialActivo = numTutAc;

       
             tutorial.SetActive(true);
        entraVentana();
        switch (numTutAc)
        {
            case 0:
                aux = new string[]{"¡Hola!, bienvenido a Fitkids", "yo soy Lucía Romero", "candidata a Miss Universo por México", "y te estaré ayudando en este juego",
                "Déjame darte un recorrido por el juego, aquí encontrarás tres salas principales",
                "Cuarto, Cocina y Gimnasio","En tu habitación podrás jugar en la maquinita los distintos juegos",
                "que te darán puntos para poder comer despues","También podrás cambiar tu atuendo",
                "dando click en la prenda que desees cambiar de tu personaje"
            
            };
                break;

            case 1:
                aux = new string[]{"En la cocina podrás preparar deliciosos platillos", "combinando los alimentos disponibles en la alacena y el refrigerador",
            "al dar click en el botón de comer, recuerda hacer las mejores combinaciones",
            "para una alimentación balanceada y nutritiva",
            "Encontrarás una barra que marca tu gasto energético total", "el cual tienes que alcanzar alimentándote al día combinando tus alimentos",
            "pero ten cuidado, no debes pasar ese total o tendrás una mala alimentación", "También podrás acceder al apartado de AR (Realidad Aumentada)",
            "para poder adquirir alimentos usando la cámara de tu dispositivo"};
                break;
            case 2:
                aux = new string[]{"Este es el área de gimnasio", "aquí podrás hacer distintas actividades para ejercitarte.", "a tu lado izquierdo encontrarás pesas",
                "un campo para practicar penales en el centro", "y a la derecha el área de caminadoras.",
                "Recuerda ejercitarte constantemente para poder ganar puntos","para tus alimentos y llevar una vida saludable."
            
            };
                break;

            case 3:
                aux = new string[] { "Selecciona el tipo de alimento que desees agregar a tu plato",
                "después deberas elegir si deseas buscarlo en el refrigerador o en la alacena y escogerlo"
            };
                break;

            case 4:
                aux = new string[] { "Presiona rapidamente de manera alternada los botones de pesas",
                "para hacer repeticiones de ejercicio."
            };
                break;

            case 5:
                aux = new string[] {"Presiona rapidamente el botón de correr para ejercitarte en la caminadora"};
                break;

            case 6:
                aux = new string[] {"Para anotar un gol, desliza el balón en dirección donde quieras anotar."};
                break;

            case 7:
                aux = new string[] {
                "Dentro del apartado de Realidad Aumentada",
                "podrás buscar tus alimentos esenciales como :",
                "carne, pollo, maíz, jitomate, manzana y aguacate",
                "utilizando la cámara de tu dispositivo",
                "los obtendrás dando click en los diferentes",
                "animales y arboles que aparecen."
            };
                break;
        }
        // Shows the first line straight away; later lines come from avanzaTut.
        texto.text = aux[0];
    }

    public void entraVentana()
    {
        coroutine = bajaVentana();
        StartCoroutine(coroutine);
    }

    public void salVentana()
    {
        coroutine = subeVentana();
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Every 0.01 s moves the panel left by velocidad world units until its left offset is no
    /// longer positive.
    /// </summary>
    IEnumerator bajaVentana()
    {

        bool temp = true;

        while (temp)
        {

            yield return new WaitForSeconds(0.01f);
            if (tutorial.GetComponent<RectTransform>().offsetMin.x > 0)
            {
                tutorial.transform.position += Vector3.left * velocidad;
            }
            else
            {
                // Snaps both offsets to zero so the panel ends exactly over its parent rect, even
                // if the last step overshot.
                tutorial.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                tutorial.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                temp = false;
                abajo = true;
            }



        }
    }

    /// <summary>
    /// Moves the panel right at 1.3× speed until its left offset reaches 1500. For example,
    /// velocidad 7 gives 9.1 units per step.
    /// </summary>
    IEnumerator subeVentana()
    {
        bool temp = true;

        while (temp)
        {
            yield return new WaitForSeconds(0.01f);
            if (tutorial.GetComponent<RectTransform>().offsetMin.x < 1500)
            {
                tutorial.transform.position += Vector3.right * velocidad * 1.3f;
            }
            else
            {
                temp = false;
            }



        }
    }

 
   
    
}
