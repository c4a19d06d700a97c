/*
 * Turns repeated taps into a running meter: each tap widens this bar's anchorMax.x by 0.05 up to
 * 1, Update drains it by 0.25 per second, and the fill drives the character's Speed animation, the
 * bar colour and the running sound. While running, timers pay coins and experience to Settings at
 * rates set by how full the bar is.
 */
using UnityEngine;
using UnityEngine.UI;

public class CorreTap : MonoBehaviour
{
    private float velocidad = 0.25f;
    private float aumenta = 0.05f;
    public Animator anim;

    bool corriendo;
    float timeTot;
    float timeExp;
    public Text tiempoText;
    float distancia; 
    GameObject settings;

    void Start()
    {        
        settings = GameObject.Find("Settings");
        GameObject.Find("Settings").GetComponent<Settings>().lugarCasa = 2;
        anim = GameObject.Find("Personaje").transform.GetChild(0).GetComponent<Animator>();

        anim.SetFloat("Speed", 0);
    }

    // Update is called once per frame
    void Update()
    {
        // The drain can push x slightly below 0 in one frame, after which it stops. Colour runs
        // from green at 1 through yellow at 0.5 to red at 0; at 0.75 the red channel is 1 - 0.25 *
        // 2 = 0.5.
        if (this.GetComponent<RectTransform>().anchorMax.x > 0)
        {
            this.GetComponent<RectTransform>().anchorMax -= Vector2.right * velocidad * Time.deltaTime;
            anim.SetFloat("Speed", this.GetComponent<RectTransform>().anchorMax.x);

            if (this.GetComponent<RectTransform>().anchorMax.x >= 0.5f)            
                this.GetComponent<Image>().color = new Color(1 - (this.GetComponent<RectTransform>().anchorMax.x - 0.5f) * 2, 1, 0, 1);                                      
            else
                this.GetComponent<Image>().color = new Color(1, (this.GetComponent<RectTransform>().anchorMax.x) * 2, 0, 1);                                           
        }

        // Running starts above 0.2 and stops at 0.2 or less, so the lowest reward band below only
        // applies from just over 0.2 up to 0.5.
        if (corriendo == false)
        {
            if (this.GetComponent<RectTransform>().anchorMax.x > 0.2f)
            {
                this.corriendo = true;
                this.GetComponent<AudioSource>().Play();
            }
        }
        else if (corriendo == true && this.GetComponent<RectTransform>().anchorMax.x <= 0.2f)
        {
            corriendo = false;
            this.GetComponent<AudioSource>().Stop();
        }

        if (corriendo == true)
        {
            // Both timers advance only while running and are not reset when the band changes or
            // running stops, so elapsed time carries over.
            timeTot += Time.deltaTime;
            timeExp += Time.deltaTime;

            // Coins come every 3 seconds in each band (4, 2 or 1), experience every 3, 6 or 9
            // seconds.
            if (this.GetComponent<RectTransform>().anchorMax.x >= 0.85f)
            {

                if (timeTot > 3)
                {
                    settings.GetComponent<Settings>().AumentaMonedas(4);
                    timeTot = 0;
                }

                if (timeExp > 3)
                {
                    settings.GetComponent<Settings>().AfectaExperiencia(1);
                    Debug.Log("Subo 10");
                    timeExp = 0;
                }
            }
            else if (this.GetComponent<RectTransform>().anchorMax.x >= 0.5f)
            {
                if (timeTot > 3)
                {
                    settings.GetComponent<Settings>().AumentaMonedas(2);
                    timeTot = 0;
                }

                if (timeExp > 6)
                {
                    settings.GetComponent<Settings>().AfectaExperiencia(1);
                    timeExp = 0;
                }
            }
            else if (this.GetComponent<RectTransform>().anchorMax.x >= 0.1f)
            {
                if (timeTot > 3)
                {
                    settings.GetComponent<Settings>().AumentaMonedas(1);
                    timeTot = 0;
                }

                if (timeExp > 9)
                {
                    settings.GetComponent<Settings>().AfectaExperiencia(1);
                    timeExp = 0;
                }
            }           
        }

        
    }


    public void checaClick()
    {        
        this.GetComponent<RectTransform>().anchorMax += Vector2.right * aumenta;

        // Assigning Vector2.one when clamping also sets the y anchor to 1.
        if (this.GetComponent<RectTransform>().anchorMax.x >= 1)                    
           this.GetComponent<RectTransform>().anchorMax = Vector2.one;                   
    }

}
