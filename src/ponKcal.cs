/*
 * Computes a daily calorie limit from the stored weight with a formula chosen by the stored sex,
 * saves it in Settings through PonIngestaMax and shows the current calorie total against it on the
 * slider and text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ponKcal : MonoBehaviour
{
    public Text texto;
    // Use this for initialization
    void Start()
    {
        int peso = PlayerPrefs.GetInt("Peso");
        int ingestaMax;
        if (PlayerPrefs.GetInt("Sexo") == 0)
        {
            // With the default weight 22: 63.3 * 22 - 0.263 * 484 + 310.2 = 1575.5, truncated to
            // 1575.
            ingestaMax = (int)(63.3f * peso - 0.263f * (peso * peso) + 310.2f);
            GetComponent<Slider>().maxValue = ingestaMax;
        }
        else
        {
            // With weight 22: 65.3 * 22 - 0.454 * 484 + 263.4 = 1480.3, truncated to 1480.
            ingestaMax = (int)(65.3f * peso - 0.454f * (peso * peso) + 263.4f);
            GetComponent<Slider>().maxValue = ingestaMax;
        }
        GameObject.Find("Settings").GetComponent<Settings>().PonIngestaMax(ingestaMax);
        // maxValue is set first, so the slider clamps this value to the new limit.
        GetComponent<Slider>().value = GameObject.Find("Settings").GetComponent<Settings>().ingestaCalorica;
        texto.text = GameObject.Find("Settings").GetComponent<Settings>().ingestaCalorica + "/" + ingestaMax;
    }

}
