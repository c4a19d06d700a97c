using System.Collections;
using UnityEngine;

/// <summary>
/// Walks the animal forward while a "Camina" clip plays and turns it while a "Vuelta" clip plays.
/// </summary>
public class CaminaAnimal : MonoBehaviour
{
    string m_ClipName;
    AnimatorClipInfo[] m_CurrentClipInfo;
    float m_CurrentClipLength;
    bool vuelta;
    public bool vaca;
    private IEnumerator coroutine;
    private float girando;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        m_CurrentClipInfo = this.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0);
        // No clip on layer 0, or a clip name under 6 characters, matches neither walk nor turn.
        m_ClipName = m_CurrentClipInfo.Length > 0 ? m_CurrentClipInfo[0].clip.name : string.Empty;
        m_ClipName = m_ClipName.Substring(0, System.Math.Min(6, m_ClipName.Length));
        if (m_ClipName == "Camina") {
            if (!vaca) {
                // Non-cow animals turn 180 degrees once each time a walk starts, so they walk back
                // the way they came; vuelta resets when the walk ends.
                if (!vuelta)
                {
                    transform.Rotate(0f, 180f, 0f);
                    vuelta = true;
                }
            }
            transform.localPosition += transform.forward * Time.deltaTime;
        }
        else
        {
            vuelta = false;
        }
        if(m_ClipName == "Vuelta") { 
            // Starts a new coroutine every frame a "Vuelta" clip plays; each turns once after a
            // short delay.
            coroutine = gira();
            StartCoroutine(coroutine);
        }
    }
    private IEnumerator gira()
    {
        yield return new WaitForSeconds(.01f);
        girando += 2f;
        transform.Rotate(0f, -37f * Time.deltaTime, 0f);
    }
}
