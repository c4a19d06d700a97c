/*
 * Runs the plate-building screen: the player picks one of four plate slots, then a food, and that
 * food's energy value and price are stored for the slot while its image is placed on the plate.
 * ponFondo handles panel buttons, passing the selection to checaOpciones, or to checaOpcionesTut
 * in the tutorial, then switching the visible cocina panel or showing a hint. Outside the
 * tutorial, stock counts copied from Settings are written back as items are placed or replaced,
 * and PonMonedas keeps the summed slot prices within the coins held. checaPlatoCompleto charges
 * the sums to Settings and returns to main.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ComidaManager : MonoBehaviour
{
    /// <summary>
    /// Index of the current slot, parsed from the pressed slot button's name; it must be 0 to 3
    /// because kcal and precios hold four entries, and it also picks the letras, lugaresComida and
    /// platosExtra element and the item's rotation.
    /// </summary>
    public byte cachoPlato;
    /// <summary>
    /// After a food choice, false means the choice was rejected, so ponFondo keeps the current
    /// panel and shows a hint instead.
    /// </summary>
    bool aceptado;
    public GameObject[] cocina;
    public GameObject[] lugaresComida;
    public GameObject[] letras;
    public GameObject[] lupita;
    GameObject seleccionado;
    public Text[] texto;
    byte tipoAlimento;
    bool refri;
    bool tutorial; 
    public GameObject[] platosExtra;
    byte tipoAlimentoAux;
    int gastoEnergeticoAux;
    GameObject ImagenAux;
    byte precioAux;
    public float[] kcal;
    public byte[] precios;
    public string[] nombres;

    public Image imagen;
    public Text precio;
    public Text Encabezado;
    public GameObject botonOK;
    public Text monedas;
    /// <summary>
    /// Coin balance read from Settings at Start and not changed in this class, so the coin text
    /// shows this value minus the current slot prices.
    /// </summary>
    float monedasAux;
    bool pobre;
    bool sinComida;

    byte auxPrecios;
    string auxNombres;

    public GameObject Carne;
    public GameObject Leche;
    public GameObject Pollo;
    public GameObject Huevo;
    public GameObject Manzana;
    public GameObject Aguacate;
    public GameObject Elote;
    public GameObject Limon;
    public GameObject Jitomate;
    public GameObject CarneB;
    public GameObject LecheB;
    public GameObject PolloB;
    public GameObject HuevoB;
    public GameObject ManzanaB;
    public GameObject AguacateB;
    public GameObject EloteB;
    public GameObject LimonB;
    public GameObject JitomateB;

    public byte CarneN;
    public byte LecheN;
    public byte PolloN;
    public byte HuevoN;
    public byte ManzanaN;
    public byte AguacateN;
    public byte EloteN;
    public byte LimonN;
    public byte JitomateN;

    Settings set;
    bool cambio;

    private void Start()
    {            
        // GetInt returns 0 for a missing key, so a first visit starts the guided mode;
        // checaPlatoCompleto stores 1.
        if(PlayerPrefs.GetInt("TutPlato") == 0)        
            tutorial = true;
        else
            tutorial = false;
        
        set = GameObject.Find("Settings").GetComponent<Settings>();
        set.lugarCasa = 1;
        kcal = new float[4];
        precios = new byte[4];
        nombres = new string[4];

        // Outside the tutorial all letras markers start hidden; in the tutorial each stays until
        // its slot is filled.
        if (!tutorial)
        {
            for (byte i = 0; i < letras.Length; i++)
                letras[i].SetActive(false);
        }

        monedasAux = set.monedas;

        CarneN = set.Carne;
        LecheN = set.Leche;
        PolloN = set.Pollo;
        HuevoN = set.Huevo;
        ManzanaN = set.Manzana;
        AguacateN = set.Aguacate;
        EloteN = set.Elote;
        LimonN = set.Limon;
        JitomateN = set.Jitomate;
    }

    /// <summary>
    /// Hides a food and its B counterpart once its count is zero (bytes, so &lt;= 0 only matches
    /// 0); nothing in this class shows them again.
    /// </summary>
    void checaDisponible()
    {
        if (CarneN <= 0)
        {
            Carne.SetActive(false);
            CarneB.SetActive(false);
        }

        if (LecheN <= 0)
        {
            Leche.SetActive(false);
            LecheB.SetActive(false);
        }

        if (PolloN <= 0)
        {
            Pollo.SetActive(false);
            PolloB.SetActive(false);
        }

        if (HuevoN <= 0)
        {
            Huevo.SetActive(false);
            HuevoB.SetActive(false);
        }

        if (ManzanaN <= 0)
        {
            Manzana.SetActive(false);
            ManzanaB.SetActive(false);
        }

        if (EloteN <= 0)
        {
            Elote.SetActive(false);
            EloteB.SetActive(false);
        }

        if (LimonN <= 0)
        {
            Limon.SetActive(false);
            LimonB.SetActive(false);
        }

        if (JitomateN <= 0)
        {
            Jitomate.SetActive(false);
            JitomateB.SetActive(false);
        }

        if (AguacateN <= 0)
        {
            Aguacate.SetActive(false);
            AguacateB.SetActive(false);
        }

    }

    /// <summary>
    /// num 1 picks a slot, 0 confirms a food, and 2 or 3 set refri, which chooses the lupita hint
    /// and text used; 2 also hides foods out of stock. Every call except a rejected 0 ends by
    /// showing only cocina[num].
    /// </summary>
    public void ponFondo(int num)
    {
        lupita[0].SetActive(false);
        lupita[1].SetActive(false);
        if (num == 2)
        {
            refri = true;
            checaDisponible();            
        }

        if (num == 3)
            refri = false;
                        
        if (tutorial)
            checaOpcionesTut((byte)num);
        else
            checaOpciones((byte)num);

        for (byte i = 0; i < cocina.Length; i++)
        {
            // A rejected food keeps the current panel and shows the hint with the food's group;
            // the break skips the panel switch.
            if (num == 0 && !aceptado)
            {
                if (refri)
                {
                    lupita[0].SetActive(true);
                    lupita[0].GetComponent<desactivaElemento>().Aparece();
                }
                else
                {
                    lupita[1].SetActive(true);
                    lupita[1].GetComponent<desactivaElemento>().Aparece();
                }
                string aux = string.Empty;

                switch (tipoAlimento)
                {
                    case 0:
                        aux = "VERDURA";
                        break;
                    case 1:
                        aux = "FRUTA";
                        break;
                    case 2:
                        aux = "PROTEINA";
                        break;
                    case 3:
                        aux = "CEREAL";
                        break;
                }
                if (refri)
                    texto[0].text = "Este alimento es " + aux;
                else
                    texto[1].text = "Este alimento es " + aux;
                // A lack of coins overrides the group text on both hints, and pobre is cleared so
                // the next rejection shows the group again.
                if (pobre)
                {
                    texto[0].text = "No tienes las suficientes monedas";
                    texto[1].text = "No tienes las suficientes monedas";
                    pobre = false;
                }
                break;
            }

            if (i == num)
                cocina[i].SetActive(true);
            else
                cocina[i].SetActive(false);
        }

    }

    public void regresaFondo(int num)
    {
        for (byte i = 0; i < cocina.Length; i++)
        {
            if (i == num)
                cocina[i].SetActive(true);
            else
                cocina[i].SetActive(false);
        }
    }

    /// <summary>
    /// Copies the selected food button's alimentos values onto botonOK's alimentos, so botonOK
    /// carries the last previewed food, then fills the preview sprite, price text and group header.
    /// </summary>
    public void CopiaAlimento()
    {
        tipoAlimentoAux = EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().tipoAlimento;
        gastoEnergeticoAux = EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().gastoEnergetico;
        ImagenAux = EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().imagen;
        precioAux = (byte)EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().precio;

        botonOK.GetComponent<alimentos>().tipoAlimento = tipoAlimentoAux;
        botonOK.GetComponent<alimentos>().gastoEnergetico = gastoEnergeticoAux;
        botonOK.GetComponent<alimentos>().imagen = ImagenAux;
        botonOK.GetComponent<alimentos>().precio = precioAux;

        imagen.sprite = ImagenAux.GetComponent<SpriteRenderer>().sprite;
        precio.text = "$" + precioAux;

        if (tipoAlimentoAux == 0)
            Encabezado.text = "Verdura";
        else if(tipoAlimentoAux == 1)
            Encabezado.text = "Fruta";
        else if (tipoAlimentoAux == 2)
            Encabezado.text = "Proteina";
        else if (tipoAlimentoAux== 3)
            Encabezado.text = "Cereal";
    }

    void checaOpciones(byte num)
    {   
        if (num == 1)
        {
            // Slot buttons must be named with just their index, such as "2"; int.Parse throws on
            // any other name.
            cachoPlato = (byte)int.Parse(EventSystem.current.currentSelectedGameObject.name);
            seleccionado = lugaresComida[cachoPlato];
        }

        if (num == 0)//este num indica que viene de elegir un alimento                        
        {
            tipoAlimento = EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().tipoAlimento;

            kcal[cachoPlato] = EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().gastoEnergetico;
            precios[cachoPlato] = (byte)EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().precio;
            aceptado = true;
            letras[cachoPlato].SetActive(false);

            // The slot's previous item is returned to stock and destroyed before the coin check,
            // so a rejected choice still leaves the slot empty.
            if (seleccionado.transform.childCount > 0)
            {
                checaConsumibles(seleccionado.transform.GetChild(0).name.Substring(0, 4), true);

                Destroy(seleccionado.transform.GetChild(0).gameObject);
            }

            // PonMonedas may undo the price and kcal just stored and set pobre, so the image is only
            // placed when it passes.
            PonMonedas();

            if (!pobre)
            {
                auxNombres = nombres[cachoPlato];

                // Unity adds a "(Clone)" suffix to the copy's name; its first four letters select
                // the stock counter, and a name under four characters makes Substring throw.
                GameObject newImg = Instantiate(EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().imagen, seleccionado.transform);
                checaConsumibles(newImg.transform.name.Substring(0, 4), false);

                // These three items go to platosExtra[cachoPlato]'s origin; the reparent to
                // seleccionado below keeps their world position, so they sit at the extra spot yet
                // still count as the slot's child.
                if (newImg.transform.name == "Leche(Clone)" || newImg.transform.name == "Lentejas(Clone)" || newImg.transform.name == "Cereal(Clone)")
                {
                    newImg.transform.parent = platosExtra[cachoPlato].transform;
                    newImg.transform.localPosition = Vector3.zero;
                }

                // The item turns 90 degrees per slot index about z, so slot 2 gets 180; its scale
                // is made uniform from x.
                newImg.transform.localRotation = Quaternion.Euler(Vector3.forward * 90 * cachoPlato);
                newImg.transform.localScale = Vector3.one * newImg.transform.localScale.x;
                newImg.transform.parent = seleccionado.transform;
            }
        }
    }

    /// <summary>
    /// Maps a four-letter prefix to a stock counter, adding one when an item is taken back and
    /// subtracting one when placed, and copies the count into Settings; unmatched prefixes, such as
    /// from Lentejas or Cereal, change nothing.
    /// </summary>
    void checaConsumibles(string consumible, bool aumenta)
    {
        switch (consumible)
        {
            case "Carn":
                if(aumenta)
                    CarneN++;
                else
                    CarneN--;

                set.Carne = CarneN;
                cambio = true;
                break;
            case "Poll":
                if (aumenta)
                    PolloN++;
                else
                    PolloN--;

                set.Pollo = PolloN;
                cambio = true;
                break;
            case "Lech":
                if (aumenta)
                    LecheN++;
                else
                    LecheN--;

                set.Leche = LecheN;
                cambio = true;
                break;
            case "Huev":
                if (aumenta)
                    HuevoN++;
                else
                    HuevoN--;

                set.Huevo = HuevoN;
                cambio = true;
                break;
            case "Manz":
                if (aumenta)
                    ManzanaN++;
                else
                    ManzanaN--;
                
                set.Manzana = ManzanaN;
                cambio = true;
                break;
            case "Jito":
                if (aumenta)
                    JitomateN++;
                else
                    JitomateN--;

                set.Jitomate = JitomateN;
                cambio = true;
                break;
            case "Limo":
                if (aumenta)
                    LimonN++;
                else
                    LimonN--;

                set.Limon = LimonN;
                cambio = true;
                break;
            case "Elot":
                if (aumenta)
                    EloteN++;
                else
                    EloteN--;

                set.Elote = EloteN;
                cambio = true;
                break;
            case "Agua":
                if (aumenta)
                    AguacateN++;
                else
                    AguacateN--;

                set.Aguacate = AguacateN;
                cambio = true;
                break;
        }
    }

    /// <summary>
    /// A food is accepted only when its tipoAlimento equals the slot index, so slot 0 takes a
    /// verdura, 1 a fruta, 2 a proteina and 3 a cereal; no stock is counted. A mismatch sets
    /// aceptado false, so ponFondo shows the group hint.
    /// </summary>
    void checaOpcionesTut(byte num)
    {     
        if (num == 1)
        {
            cachoPlato = (byte)int.Parse(EventSystem.current.currentSelectedGameObject.name);
            seleccionado = lugaresComida[cachoPlato];
        }

        if (num == 0)//este num indica que viene de elegir un alimento                        
        {
            tipoAlimento = EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().tipoAlimento;

            //si el num es '1' significa que en tipo de alimento esta almacenado el campo del plato que esta seleccionado
            if (tipoAlimento == cachoPlato)
            {
                kcal[cachoPlato] = EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().gastoEnergetico;
                precios[cachoPlato] = (byte)EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().precio;
                aceptado = true;
                letras[cachoPlato].SetActive(false);

                if (seleccionado.transform.childCount > 0)
                    Destroy(seleccionado.transform.GetChild(0).gameObject);

                PonMonedas();

                if (!pobre)
                {
                    GameObject newImg = Instantiate(EventSystem.current.currentSelectedGameObject.GetComponent<alimentos>().imagen, seleccionado.transform);

                    if (newImg.transform.name == "Leche(Clone)" || newImg.transform.name == "Lentejas(Clone)" || newImg.transform.name == "Cereal(Clone)")
                    {
                        newImg.transform.parent = platosExtra[cachoPlato].transform;
                        newImg.transform.localPosition = Vector3.zero;
                    }

                    newImg.transform.localRotation = Quaternion.Euler(Vector3.forward * 90 * cachoPlato);
                    newImg.transform.localScale = Vector3.one * newImg.transform.localScale.x;
                    newImg.transform.parent = seleccionado.transform;
                }
            }
            else
                aceptado = false;
        }
    }

    /// <summary>
    /// Outside the tutorial the plate always counts as complete; in the tutorial every
    /// lugaresComida slot needs a child. The kcal sum is truncated to int (120.5 + 80 + 0 + 200
    /// adds 400) and the price sum is subtracted as coins (3 + 2 + 0 + 5 charges 10).
    /// </summary>
    public void checaPlatoCompleto()
    {
        bool completo = true;

        if (tutorial)
        {
            for (byte i = 0; i < lugaresComida.Length; i++)
            {
                if (lugaresComida[i].transform.childCount == 0)
                    completo = false;
            }
        }
        else
            completo = true;

        if (completo)
        {            
            GameObject.Find("Settings").GetComponent<Settings>().AumentaCalorias((int)(kcal[0] + kcal[1] + kcal[2] + kcal[3]));
            GameObject.Find("Settings").GetComponent<Settings>().AumentaMonedas(-1 * (precios[0] + precios[1] + precios[2] + precios[3]));
            GameObject.Find("Settings").GetComponent<Settings>().limpiarse = true;

            PlayerPrefs.SetInt("TutPlato", 1);

            if (cambio)
                set.guardaComida();

            // An incomplete tutorial plate never reaches this scene change.
            GameObject.Find("BotonHome").GetComponent<ChangeScene>().CambiaEscena("main");
        }
    }

    /// <summary>
    /// The check uses all four slot prices with this slot's new price already stored, so with 10
    /// coins and prices 3, 0, 0 and 9 the total leaves -2 and the choice is rejected.
    /// </summary>
    void PonMonedas()
    {
        // If the total of all slots would go negative, the new price is replaced by auxPrecios, its
        // kcal are cleared and the food is rejected.
        if ((monedasAux - (precios[0] + precios[1] + precios[2] + precios[3])) < 0)
        {
            precios[cachoPlato] = auxPrecios;
            kcal[cachoPlato] = 0;

            aceptado = false;
            pobre = true;
        }

        monedas.text = string.Empty + (monedasAux - (precios[0] + precios[1] + precios[2] + precios[3]));
    }
}
