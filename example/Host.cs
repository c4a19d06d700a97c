// The host's part, shared by the start and the tests: the placeholder art (blank objects made in
// code, no real models or textures) and the first scenes, built as the scripts look them up.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Start resets the engine, has Art register the assets, hooks sceneLoaded to Scenes and loads
/// "inicio". After that, each load of a listed scene runs its builder, which makes the root objects
/// that the scripts and Program reach by name, tag or field.
/// </summary>
public static class Host
{
    /// <summary>The scenes the host can build, by name; a scene not listed loads empty.</summary>
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
    {
        ["inicio"] = Title, ["splash"] = Splash, ["video2"] = Video2, ["main"] = House,
    };

    /// <summary>
    /// Made once, so every house, before or after a restart, gets this same clip object.
    /// </summary>
    static readonly AudioClip Casa = new AudioClip { name = "casa" };

    public static readonly string[] Garments = { "CAMISA_01", "PANTALONES_03", "VESTIDO_02", "PANTALON_01_ELLA" };

    /// <summary>Hair and shoes: rigid pieces that CambiaRopa places under one bone, with no bones of their own.</summary>
    static readonly string[] Pieces = { "CABELLO_01_a", "ZAPATOS_02_a", "CABELLO01_S", "ZAPATO_02_S" };

    /// <summary>A new game on a fresh engine (or a restart that keeps the saved keys), at "inicio".</summary>
    public static void Start(bool restart = false)
    {
        // A restart keeps the saved keys and the resource table; Art still runs after it and
        // Register overwrites each path, so nothing doubles.
        Engine.Reset(restart);
        Art();
        // Reset has just cleared sceneLoaded, so handlers from earlier Starts do not pile up; it
        // is added before Load, or the first scene would stay empty.
        SceneManager.sceneLoaded += (scene, mode) => { if (Scenes.TryGetValue(scene.name, out var build)) build(); };
        // Load runs EndOfFrame at once, where a pending load switches the scene and raises
        // sceneLoaded, so the title scene exists before the first Frame.
        Engine.Load("inicio");
    }

    /// <summary>
    /// All of these are prefabs, outside Engine.Scene: their scripts do not wake and
    /// GameObject.Find never sees them until they are instantiated.
    /// </summary>
    public static void Art()
    {
        Engine.Register("0/Personaje", Character());
        Engine.Register("1/Personaje", Character());
        Engine.Register("PESA", Engine.Prefab("PESA"));
        foreach (var g in Garments) Engine.Register("Gear/" + g, Garment(g));
        foreach (var g in Pieces) Engine.Register("Gear/" + g, Engine.Prefab(g));
        // Faces "0/Caras/0" to "0/Caras/7"; none are registered under the 1/ prefix.
        for (int i = 0; i < 8; i++) Engine.Register("0/Caras/" + i, new Texture { name = "cara" + i });
    }

    /// <summary>Root with ponRopa and the garment scripts; child 0 holds the Animator and the bones.</summary>
    static GameObject Character()
    {
        // The prefab flag is set before the components are added, so ItemDatabase and the rest
        // wake only on a clone in the scene.
        var root = Engine.Prefab("Personaje", typeof(ItemDatabase), typeof(Equipment), typeof(ChangeGear));
        var ropa = root.AddComponent<ponRopa>();
        // Clones are shallow, so every character made from this prefab shares these two Material
        // objects.
        ropa.piel = new Material();
        ropa.cara = new Material();
        // Modelo is child 0, which is the child Program reads for the body width.
        var modelo = Make("Modelo", root.transform, typeof(Animator));
        var hips = Make("Hips", modelo.transform);
        var izq = Make("PiernaIzq", hips.transform);
        var der = Make("PiernaDer", hips.transform);
        var torso = Make("Torso", Make("Chest", Make("Spine", hips.transform).transform).transform);
        var cuello = Make("Cuello", torso.transform);
        Make("Panza", torso.transform);
        Make("Cabello", cuello.transform).tag = "Cabello";
        Make("Accesorio", cuello.transform).tag = "Accesorio";
        Make("TenisDer", der.transform).tag = "TenisDer";
        Make("TenisIzq", izq.transform).tag = "TenisIzq";
        return root;
    }

    static GameObject Garment(string slug)
    {
        var g = Engine.Prefab(slug);
        var bones = new List<Transform>();
        // The bone names match bones of the character (Hips, Spine, Panza), and the renderer's
        // bones array keeps this order.
        foreach (var bone in new[] { "Hips", "Spine", "Panza" }) bones.Add(Make(bone, g.transform).transform);
        g.AddComponent<SkinnedMeshRenderer>().bones = bones.ToArray();
        return g;
    }

    public static GameObject Make(string name, Transform parent = null, params Type[] components) =>
        Place(new GameObject(name), parent, components);

    /// <summary>A UI object: its transform is a RectTransform.</summary>
    public static GameObject Ui(string name, Transform parent = null, params Type[] components) =>
        Place(new GameObject(name, typeof(RectTransform)), parent, components);

    /// <summary>Parents first, so that a part of a prefab never wakes in the scene.</summary>
    static GameObject Place(GameObject g, Transform parent, Type[] components)
    {
        g.transform.SetParent(parent, false);
        // AddComponent wakes an active object in the scene, so Awake of a root made by Make or Ui
        // runs here, before any field the caller sets afterwards; such fields are first seen from
        // Start, on the next Frame.
        foreach (var t in components) g.AddComponent(t);
        return g;
    }

    public static Text Label(string name, Transform parent = null) => Ui(name, parent, typeof(Text)).GetComponent<Text>();

    /// <summary>
    /// Find gives null when no active object in the scene has that name, and GetComponent on null
    /// then throws NullReferenceException.
    /// </summary>
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>Clicks a button as Unity's Button does: selects it, then calls its handler.</summary>
    public static void Click(GameObject button, Action handler)
    {
        EventSystem.current.SetSelectedGameObject(button);
        // The handler comes from the caller, not from the button.
        handler();
    }

    public static void Settings()
    {
        var s = Make("Settings", null, typeof(AudioSource));
        // Tagged before Settings is added, so its Awake already sees the tag.
        s.tag = "Settings";
        s.AddComponent<Settings>();
    }

    static void Title()
    {
        Settings();
        Make("Jugar", null, typeof(EligeEscena));
    }

    static void Splash()
    {
        var padres = Ui("Padres", null, typeof(AnimaUI));
        var gate = padres.AddComponent<checaPadres>();
        gate.numero = Label("Respuesta", padres.transform);
        gate.advertencia = Ui("Advertencia", padres.transform);

        var registro = Ui("Registro", null, typeof(AnimaUI));
        var aux = registro.AddComponent<RegistroAux>();
        // A root, not a child of Registro: range 10 to 60, starting at 22; Program sets it to 30.
        aux.slid = Ui("SliderPeso", null, typeof(Slider)).GetComponent<Slider>();
        aux.slid.minValue = 10;
        aux.slid.maxValue = 60;
        aux.slid.value = 22;
        aux.overseer = Engine.Prefab("Overseer");
        aux.piel = new Material();
        aux.nombre = Label("NombreRegistro", registro.transform);
        aux.fondoTono = Ui("FondoTono", registro.transform);
        aux.tonos = Tones(registro.transform);

        var form = Ui("Formulario", null).AddComponent<EnviaFormulario>();
        // Each public Text field gets a label named after it, which is how Program finds "Nombre";
        // the form woke at AddComponent, before these are set.
        foreach (var f in typeof(EnviaFormulario).GetFields())
            if (f.FieldType == typeof(Text)) f.SetValue(form, Label(f.Name, form.transform));
        form.Sexo = Ui("Sexo", form.transform, typeof(Dropdown)).GetComponent<Dropdown>();
        form.acepto = Ui("Acepto", form.transform, typeof(Toggle)).GetComponent<Toggle>();
        form.fondoTono = aux.fondoTono;
        form.tonos = aux.tonos;
    }

    /// <summary>Skin tone swatches, each an Image with its colour.</summary>
    static GameObject[] Tones(Transform parent)
    {
        var colors = new[] { new Color(1, 0.9f, 0.8f), new Color(0.8f, 0.6f, 0.4f), new Color(1, 0.5f, 0) };
        var tonos = new GameObject[colors.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            // anchorMin.x is i / 3: 0, about 0.33 and about 0.67.
            tonos[i] = Ui("Tono" + i, parent, typeof(Image));
            tonos[i].GetComponent<Image>().color = colors[i];
            ((RectTransform)tonos[i].transform).anchorMin = new Vector2(i / 3f, 0);
        }
        return tonos;
    }

    static void Video2()
    {
        var video = Make("Video", null, typeof(VideoPlayer));
        video.GetComponent<VideoPlayer>().clip = new VideoClip { name = "intro", length = 2 };
        video.AddComponent<playVideo>().video = "main";
        Make("CambiaEscena", null, typeof(ChangeScene));
    }

    static void House()
    {
        var salas = Ui("Salas", null, typeof(AudioSource));
        var sala = salas.AddComponent<CambiaSala>();
        sala.Botones = Ui("Botones");
        var closet = Ui("Closet");
        ((RectTransform)closet.transform).offsetMin = new Vector2(0, 3500);
        // The panels start inactive, so GameObject.Find cannot return them until something
        // activates them.
        foreach (var panel in new[] { "0Camisas", "0Pantalones", "1Camisas", "1Pantalones" })
            Ui(panel, closet.transform).SetActive(false);

        var tutorial = Make("Tutorial").AddComponent<Tutorial>();
        tutorial.tutorial = Ui("PanelTutorial");
        ((RectTransform)tutorial.tutorial.transform).offsetMin = new Vector2(1500, 0);
        // While the panel is inactive, TextoTutorial is inactive in the hierarchy too, and
        // Host.Get cannot find it.
        tutorial.tutorial.SetActive(false);
        tutorial.texto = Label("TextoTutorial", tutorial.tutorial.transform);

        Ui("Kcal", null, typeof(Slider)).AddComponent<ponKcal>().texto = Label("TextoKcal");
        var expe = Ui("Experiencia", null, typeof(Slider)).AddComponent<ponExpe>();
        expe.nivelText = Label("TextoNivel");
        expe.llenaNivel = Label("TextoExperiencia");
        Label("TextoMonedas", Ui("Monedas", null, typeof(ponMonedas)).transform);

        var musica = Make("Musica").AddComponent<CambiaMusica>();
        musica.cancion = Casa;
        musica.principal = true;
        musica.musSi = new Sprite { name = "musica si" };
        musica.musNo = new Sprite { name = "musica no" };
        musica.musica = Ui("BotonMusica", null, typeof(Button), typeof(Image)).GetComponent<Button>();
        musica.musica.image = musica.musica.GetComponent<Image>();

        var camara = Make("Main Camera", null, typeof(Camera), typeof(DragAndDrop));
        // Unity's Camera.main is the camera tagged MainCamera; Engine.Hit raycasts from
        // Camera.main to route mouse presses.
        camara.tag = "MainCamera";
        Make("Boca", null, typeof(AudioSource), typeof(BoxCollider)).transform.position = new Vector3(0, -3, 10);
        var comidas = Engine.Prefab("Comidas");
        // The apple is a child of the Comidas prefab, so it stays out of the scene; GeneraAlimento
        // gets the whole prefab.
        Make("comidaManzana", comidas.transform, typeof(Comida), typeof(BoxCollider)).transform.localPosition = new Vector3(0, 0, 10);
        Make("Alimentos", null, typeof(GeneraAlimento)).GetComponent<GeneraAlimento>().alimentos = comidas;
        Make("Ropa", null, typeof(CambiaRopa));
    }
}
