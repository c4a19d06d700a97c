/*
 * Hands a link string to Unity to open externally.
 */
using UnityEngine;

public class AbreLink : MonoBehaviour
{
    public void AbreLinkInter(string link)
    {
        Application.OpenURL(link);
    }
}
