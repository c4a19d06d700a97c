// Stand-in for Unity (not Unity): the UI widgets, the event system and scene loading, holding the
// values that the scripts set and read. Nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    /// <summary>value stays within minValue..maxValue.</summary>
    public class Slider : Behaviour
    {
        float min, max = 1, value_;
        public float minValue { get => min; set { min = value; this.value = value_; } }
        public float maxValue { get => max; set { max = value; this.value = value_; } }
        public float value { get => value_; set => value_ = Math.Clamp(value, min, Math.Max(min, max)); }
    }

    public class Dropdown : Behaviour
    {
        public int value { get; set; }
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }

    public class Button : Behaviour
    {
        public Image image { get; set; }
    }

    public class AspectRatioFitter : Behaviour
    {
        public float aspectRatio { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static EventSystem current_;
        /// <summary>Made with the scene when the host has none.</summary>
        public static EventSystem current => current_ != null ? current_ : current_ = new GameObject("EventSystem").AddComponent<EventSystem>();
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load takes effect at the end of the frame; sceneLoaded is where the host builds the scene.</summary>
    public static class SceneManager
    {
        internal static Scene active;
        public static Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);
    }
}
