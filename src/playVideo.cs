/*
 * When the attached VideoPlayer reaches its end, asks the ChangeScene component on the
 * CambiaEscena object to switch to the scene named in video.
 */
using UnityEngine;
using UnityEngine.Video;

public class playVideo : MonoBehaviour
{
    public string video;
    // Use this for initialization
    void Start()
    {
        // loopPointReached fires at the clip's end, and on each pass if the player loops.
        GetComponent<VideoPlayer>().loopPointReached += EndReached;
    }


    void EndReached(VideoPlayer vp)
    {
        GameObject.Find("CambiaEscena").GetComponent<ChangeScene>().CambiaEscena(video);
    }
}
