/*
 * Drives the title and sign-up flow through scene loads and frame steps: the Play button's choice
 * between "splash" and "main", scene-change helpers, character pick and body-shape slider, short
 * and full registration forms, the parent gate panel and music toggling. Splash and PressPlay
 * build the shared starting state, and each scene load is only checked after Engine.Frame has run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleFlowTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Fresh host, then the "splash" scene, then one frame so its objects exist before the test
    /// looks them up.
    /// </summary>
    static void Splash()
    {
        Host.Start();
        Engine.Load("splash");
        Engine.Frame();
    }

    /// <summary>
    /// One frame before the click and one after, so the scene chosen by the button is active when
    /// Scene is read.
    /// </summary>
    static void PressPlay()
    {
        Engine.Frame();
        Host.Click(GameObject.Find("Jugar"), Host.Get<EligeEscena>("Jugar").elige);
        Engine.Frame();
    }

    [Fact]
    public void J2_title_choice()
    {
        Host.Start();
        // Without the "Iniciado" flag, Play stays on registration in "splash"; once the flag is 1,
        // the same button leads to "main".
        PressPlay();
        Assert.Equal("splash", Scene);
        PlayerPrefs.SetInt("Iniciado", 1);
        Host.Start(restart: true);
        PressPlay();
        Assert.Equal("main", Scene);
    }

    [Fact]
    public void J3_scene_changes()
    {
        Splash();
        Host.Get<RegistroAux>("Registro").personajePon(0);
        var cambia = Host.Make("CambiaEscena", null, typeof(ChangeScene)).GetComponent<ChangeScene>();
        // regresaEnLugar(2) and mandaAGym(true) are expected to show up directly in
        // Settings.lugarCasa and lugarGym.
        cambia.regresaEnLugar(2);
        cambia.mandaAGym(true);
        var settings = Host.Get<Settings>("Settings");
        Assert.Equal(2, settings.lugarCasa);
        Assert.True(settings.lugarGym);
        Host.Make("Link", null, typeof(AbreLink)).GetComponent<AbreLink>().AbreLinkInter("https://example.org/aviso");
        Assert.Equal(new[] { "https://example.org/aviso" }, Engine.OpenedUrls);

        cambia.CambiaEscena("creditos");
        Engine.Frame();
        Assert.Equal("creditos", Scene);
        // The splash-only "Padres" object is gone after the load, while "Settings" survives it.
        Assert.Null(GameObject.Find("Padres"));
        Assert.NotNull(GameObject.Find("Settings"));
        // QuitaPersonaje removes "Personaje" only after a frame has passed, not at creation.
        Host.Make("Quita", null, typeof(QuitaPersonaje));
        Assert.NotNull(GameObject.Find("Personaje"));
        Engine.Frame();
        Assert.Null(GameObject.Find("Personaje"));

        var auto = Host.Make("Auto").AddComponent<ChangeScene>();
        auto.cambiaAutomatico = true;
        auto.nombreEscena = "video2";
        // The automatic change fires on the first frame; "video2" then stays for at least 90
        // frames and has moved on to "main" by frame 110.
        Engine.Frame();
        Assert.Equal("video2", Scene);
        Engine.Frames(90);
        Assert.Equal("video2", Scene);
        Engine.Frames(20);
        Assert.Equal("main", Scene);
    }

    [Fact]
    public void J4_character_pick()
    {
        Splash();
        var aux = Host.Get<RegistroAux>("Registro");
        aux.personajePon(1);
        Engine.Frame();
        var personaje = GameObject.Find("Personaje");
        Assert.Equal(1, PlayerPrefs.GetInt("Sexo"));
        Assert.Equal("VESTIDO_02", PlayerPrefs.GetString("Camisa"));
        Assert.NotNull(GameObject.Find("Overseer(Clone)"));
        // A second pick before Regresando is ignored and keeps the same Personaje; after
        // Regresando the pick applies and sets Sexo to 0.
        aux.personajePon(0);
        Engine.Frame();
        Assert.Same(personaje, GameObject.Find("Personaje"));
        aux.Regresando();
        aux.personajePon(0);
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("Sexo"));
        personaje = GameObject.Find("Personaje");
        // Re-picking must not leave a second Overseer clone behind.
        Assert.Equal("Overseer(Clone)", Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name.StartsWith("Overseer")).name);

        Host.Get<Slider>("SliderPeso").value = 36;
        Engine.Frame();
        var cuerpo = personaje.transform.GetChild(0);
        // At slider 36 the body widens to about 1 + 2.5 × 0.0285714 ≈ 1.0714, and the belly
        // narrows to about 1 − 2.5 × 0.0171429 ≈ 0.9571.
        Assert.Equal(1 + 2.5f * 0.0285714f, cuerpo.localScale.x, 4);
        Assert.Equal(1 - 2.5f * 0.017142856f, cuerpo.Find("Hips/Spine/Chest/Torso/Panza").localScale.x, 4);

        // Color 2 is stored as the hex string "FF7F00FF", tints the skin orange and moves the tone
        // marker's anchor to x = 2/3.
        aux.eligeColor(2);
        Assert.Equal("FF7F00FF", PlayerPrefs.GetString("Color"));
        Assert.Equal(new Color(1, 0.5f, 0), aux.piel.color);
        Assert.Equal(new Vector2(2 / 3f, 0), ((RectTransform)aux.fondoTono.transform).anchorMin);
    }

    [Fact]
    public void Body_shape_index_is_clamped_to_16_and_40()
    {
        Splash();
        Host.Get<RegistroAux>("Registro").personajePon(0);
        var slider = Host.Get<Slider>("SliderPeso");
        // Sets the weight slider, waits a frame, and returns the body's resulting x scale.
        float Width(float peso)
        {
            slider.value = peso;
            Engine.Frame();
            return GameObject.Find("Personaje").transform.GetChild(0).localScale.x;
        }
        // 10 gives the same 0.7 width as 23, so low weights bottom out, and 60 tops out at 1.5.
        Assert.Equal(Width(23), Width(10));
        Assert.Equal(0.7f, Width(10), 3);
        Assert.Equal(1.5f, Width(60), 3);
    }

    [Fact]
    public void J5_sign_up()
    {
        Splash();
        Host.Get<RegistroAux>("Registro").personajePon(0);
        Host.Get<Slider>("SliderPeso").value = 30;
        var form = Host.Get<EnviaFormulario>("Formulario");
        form.acepto.isOn = true;
        // The name is still empty, so the name label turns red and the scene does not change.
        form.MandaForm2();
        Engine.Frame();
        Assert.Equal(Color.red, form.NombreP.color);
        Assert.Equal("splash", Scene);

        form.eligeColor(2);
        Assert.Equal("FF7F00FF", PlayerPrefs.GetString("Color"));
        form.Nombre.text = "Ana";
        form.MandaForm2();
        Engine.Frame();
        Assert.Equal("video2", Scene);
        // A valid submit saves the name, the slider weight and the "Iniciado" flag, and destroys
        // Personaje on the way to "video2".
        Assert.Equal(("Ana", 30, 1), (PlayerPrefs.GetString("Nombre"), PlayerPrefs.GetInt("Peso"), PlayerPrefs.GetInt("Iniciado")));
        Assert.Null(GameObject.Find("Personaje"));

        Engine.Load("splash");
        Host.Get<EnviaFormulario>("Formulario").saltaRegistro();
        Engine.Frame();
        Assert.Equal("video2", Scene);
    }

    /// <summary>
    /// Fills every field of the full form with fixed values and the given Sexo dropdown option,
    /// submits, and steps one frame.
    /// </summary>
    static EnviaFormulario FullForm(int sexo)
    {
        var form = Host.Get<EnviaFormulario>("Formulario");
        form.Nombre.text = "Ana";
        form.Mail.text = "ana@example.org";
        form.Telefono.text = "5550100";
        form.Altura.text = "120";
        form.Peso.text = "25";
        form.Edad.text = "8";
        form.Sexo.value = sexo;
        form.acepto.isOn = true;
        form.MandaFormulario();
        Engine.Frame();
        return form;
    }

    [Fact]
    public void Full_sign_up_refuses_option_0_and_posts_once()
    {
        Splash();
        // Option 0 is refused: the sex label turns red, the scene stays and nothing is posted.
        Assert.Equal(Color.red, FullForm(0).sexoP.color);
        Assert.Equal("splash", Scene);
        Assert.Empty(Engine.Requests);

        FullForm(2);
        Assert.Equal("video2", Scene);
        // Dropdown option 2 is stored as Sexo 1 with the girl's outfit, while the posted "gender"
        // field keeps the raw "2".
        Assert.Equal((1, 120, 25), (PlayerPrefs.GetInt("Sexo"), PlayerPrefs.GetInt("Altura"), PlayerPrefs.GetInt("Peso")));
        Assert.Equal("VESTIDO_02", PlayerPrefs.GetString("Camisa"));
        var (url, fields) = Assert.Single(Engine.Requests);
        Assert.Equal(("Ana", "2", "120"), (fields["name"], fields["gender"], fields["height"]));

        Engine.Load("splash");
        FullForm(1);
        Assert.Equal("video2", Scene);
        // A later full submit still reaches "video2" but posts no second request.
        Assert.Single(Engine.Requests);
    }

    [Fact]
    public void J6_parent_gate_and_sliding_panels()
    {
        Splash();
        var gate = Host.Get<checaPadres>("Padres");
        var panel = (RectTransform)gate.transform;
        gate.numero.text = "100";
        // A wrong answer clears the input and shows the warning; "265" hides it and starts the
        // panel sliding out.
        gate.checaRespuesta();
        Assert.Equal("", gate.numero.text);
        Assert.True(gate.advertencia.activeSelf);
        gate.numero.text = "265";
        gate.checaRespuesta();
        Assert.False(gate.advertencia.activeSelf);
        Engine.Frames(100);
        // After 100 frames the panel is partway out; by 200 frames its left offset has reached
        // 1500.
        Assert.InRange(panel.offsetMin.x, 1, 1499);
        Engine.Frames(100);
        Assert.True(panel.offsetMin.x >= 1500);

        // entraVentana slides the panel back until both offsets are zero, within 250 frames.
        gate.GetComponent<AnimaUI>().entraVentana();
        Engine.Frames(250);
        Assert.Equal((Vector2.zero, Vector2.zero), (panel.offsetMin, panel.offsetMax));
    }

    [Fact]
    public void J21_music()
    {
        // Gives "creditos" a CambiaMusica object that is expected to clear the music clip.
        Host.Scenes["creditos"] = () => Host.Make("SinMusica", null, typeof(CambiaMusica));
        Host.Start();
        Engine.Load("main");
        Engine.Frame();
        var audio = Host.Get<AudioSource>("Settings");
        Assert.Equal(("casa", true, false), (audio.clip.name, audio.isPlaying, audio.mute));

        var musica = Host.Get<CambiaMusica>("Musica");
        musica.quitaPonMusica();
        Assert.Equal((true, 0, "musica no"), (audio.mute, PlayerPrefs.GetInt("Musica"), musica.musica.image.sprite.name));
        audio.Stop();
        // With music turned off (Musica = 0), reloading "main" sets the "casa" clip but leaves it
        // stopped and muted.
        Engine.Load("main");
        Engine.Frame();
        Assert.Equal(("casa", false, true), (audio.clip.name, audio.isPlaying, audio.mute));

        Engine.Load("creditos");
        Engine.Frame();
        Assert.Null(audio.clip);
        Assert.False(audio.isPlaying);
    }
}
