using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hint panel that fades in when shown and fades out and deactivates after desactivaEnTiempo
/// seconds.
/// </summary>
public class desactivaElemento : MonoBehaviour
{
    public float desactivaEnTiempo;
    float tiempo;
    Image img;
    Text texto;

    // Start is called before the first frame update
    void Start()
    {
        img = this.GetComponent<Image>();
        // Needs a Text on its first child.
        texto = this.transform.GetChild(0).GetComponent<Text>();
        Aparece();
    }

    // Update is called once per frame
    void Update()
    {
        tiempo += Time.deltaTime;

        // The timer restarts, so a hidden panel is reset by Aparece the next time it is shown.
        if (tiempo >= desactivaEnTiempo)
        {
            this.StartCoroutine(FadeImage(true));
            tiempo = 0;
        }                    
    }

    public void Aparece()
    {
        tiempo = 0;
        this.StartCoroutine(FadeImage(false));
    }

    /// <summary>
    /// Each fade lasts about one second, since the alpha changes by the frame time each frame.
    /// </summary>
    IEnumerator FadeImage(bool fadeAway)
    {

        // fade from opaque to transparent
        if (fadeAway)
        {
            // loop over 1 second backwards
            for (float i = 1; i >= 0; i -= Time.deltaTime)
            {
                // set color with i as alpha
                img.color = new Color(1, 1, 1, i);
                texto.color = new Color(0, 0, 0, i);
                yield return null;
            }

            this.gameObject.SetActive(false);
        }                        // fade from transparent to opaque
        else
        {
            // loop over 1 second
            for (float i = 0; i <= 1; i += Time.deltaTime)
            {
                // set color with i as alpha
                img.color = new Color(1, 1, 1, i);
                texto.color = new Color(0, 0, 0, i);
                yield return null;
            }
        }
    }
}
