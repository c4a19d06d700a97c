/*
 * Keeps the character object across scene loads, tints the skin material with the stored Color on
 * start and swaps the face texture on request.
 */
using UnityEngine;
using UnityEngine.Animations;

public class ponRopa : MonoBehaviour
{
    public Material piel, cara;
    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {

        Color newColor;
        // An unparsable stored color leaves the material unchanged; the tint changes the material
        // itself, so every renderer sharing it shows it.
        if (ColorUtility.TryParseHtmlString("#" + PlayerPrefs.GetString("Color"), out newColor))
        {
            piel.color = newColor;
        }
    }

    public void cambiaCara(byte numero)
    {
        // Loads Resources path 0/Caras/<numero>, for example 0/Caras/6; a missing texture gives
        // null and clears the face.
        cara.mainTexture = Resources.Load("0/Caras/" + numero) as Texture;
    }
}
