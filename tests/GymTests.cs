/*
 * Checks the gym's two exercises, weights and treadmill: how taps fill their bars, what each pays
 * in coins and experience, and that the totals survive a return to "main". Gym builds the scene by
 * hand. Open registers it under "gym", sets Settings.lugarGym to choose the apparatus, applies the
 * starting clothes and loads the scene. The tests then assert that the apparatus not chosen is
 * gone. Bar reads a bar's fill as its RectTransform anchorMax.x, and Body is the Animator on the
 * character's first child, which holds the exercise parameters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GymTests
{
    /// <summary>The gym: the weights with their bar and the treadmill with its bar; ManagerGym picks one.</summary>
    static void Gym()
    {
        var personaje = Object.Instantiate((GameObject)Resources.Load("0/Personaje"));
        personaje.name = "Personaje";
        var pesas = Host.Make("Pesas", null, typeof(AudioSource));
        // Both hands are tagged "Pesa". J15 then expects each tagged hand to have a "PESA(Clone)"
        // child after loading.
        foreach (var mano in new[] { "ManoIzq", "ManoDer" }) Host.Make(mano, pesas.transform).tag = "Pesa";
        var barra = Host.Ui("BarraPesas", pesas.transform, typeof(Image), typeof(PesasTap));
        var corredora = Host.Make("Corredora", null, typeof(quitaCorrer));
        Host.Ui("BarraCorrer", corredora.transform, typeof(Image), typeof(AudioSource), typeof(CorreTap));
        // Each bar starts with anchorMax.x at 0, empty. BarraCorrer is found by name because its
        // Host.Ui result is not kept.
        foreach (var bar in new[] { barra, GameObject.Find("BarraCorrer") }) ((RectTransform)bar.transform).anchorMax = new Vector2(0, 1);
        var manager = Host.Make("Gym").AddComponent<ManagerGym>();
        (manager.pesas, manager.corredora) = (pesas, corredora);
    }

    static Settings Open(bool pesas)
    {
        Host.Scenes["gym"] = Gym;
        Host.Start();
        var settings = Host.Get<Settings>("Settings");
        settings.lugarGym = pesas;
        settings.ponRopaInicial(0);
        Engine.Load("gym");
        Engine.Frame();
        return settings;
    }

    /// <summary>
    /// anchorMax.x runs from 0 for an empty bar to 1 for a full one, as the treadmill test's
    /// full-bar assert shows.
    /// </summary>
    static float Bar(string name) => ((RectTransform)GameObject.Find(name).transform).anchorMax.x;

    static Animator Body => GameObject.Find("Personaje").transform.GetChild(0).GetComponent<Animator>();

    [Fact]
    public void J15_weights()
    {
        var settings = Open(pesas: true);
        Assert.False(GameObject.Find("Corredora"));
        var personaje = GameObject.Find("Personaje").transform;
        // Position and yaw are compared together as one tuple, so a mismatch in either fails the
        // assert.
        Assert.Equal((new Vector3(0, -33, 90), 180f), (personaje.localPosition, personaje.eulerAngles.y));
        Assert.All(GameObject.FindGameObjectsWithTag("Pesa"), p => Assert.Equal("PESA(Clone)", p.transform.GetChild(0).name));

        var barra = Host.Get<PesasTap>("BarraPesas");
        // A single tap on an empty bar is expected to move the fill to 0.184 and tint the bar the
        // orange given below.
        barra.checaBotones(false);
        Engine.Frame();
        Assert.Equal(0.184f, Bar("BarraPesas"), 4);
        Assert.Equal(new Color(1, 0.368f, 0), barra.GetComponent<Image>().color);
        for (int lift = 1; lift <= 4; lift++)
        {
            // Alternating sides fills the bar. The loop stops as soon as coins reach 250 + lift,
            // so each lift is cut at exactly one coin. After four lifts that gives 254, and the 70
            // idle frames let the bar drain before the next lift.
            for (int i = 0; i < 10 && settings.monedas < 250 + lift; i++)
            {
                barra.checaBotones(true);
                barra.checaBotones(false);
                Engine.Frame();
            }
            Engine.Frames(70);
        }
        Assert.Equal((254, 1), (settings.monedas, settings.puntosExperiencia));
        Assert.True(Body.GetBool("BicepDer") && Body.GetBool("BicepIzq"));
        Assert.True(Host.Get<AudioSource>("Pesas").isPlaying);

        // Loading "main" and reading PlayerPrefs shows that the gym's coin and experience totals
        // were written on leaving.
        Engine.Load("main");
        Engine.Frame();
        Assert.Equal((254, 1), (PlayerPrefs.GetInt("Monedas"), PlayerPrefs.GetInt("Experiencia")));
    }

    [Fact]
    public void The_same_side_twice_adds_nothing_and_a_full_bar_takes_no_taps_until_drained()
    {
        Open(pesas: true);
        var barra = Host.Get<PesasTap>("BarraPesas");
        barra.checaBotones(true);
        barra.checaBotones(false);
        // Repeating the false side adds nothing: three calls leave the bar at the value of two
        // alternating taps.
        barra.checaBotones(false);
        Assert.Equal(0.2f, Bar("BarraPesas"), 4);
        foreach (var lado in new[] { true, false, true, false }) barra.checaBotones(lado);
        // The four alternating taps before this fill the bar, and the character's face switches to
        // "cara6" at that point.
        Assert.Equal("cara6", GameObject.Find("Personaje").GetComponent<ponRopa>().cara.mainTexture.name);
        Engine.Frame();
        // After one frame the bar has only drained a little from full, and this tap is ignored, so
        // the fill stays at 0.984.
        barra.checaBotones(true);
        Assert.Equal(0.984f, Bar("BarraPesas"), 4);
    }

    [Fact]
    public void Keys_K_and_L_fill_the_bar_and_give_100_experience_every_fourth_lift()
    {
        var settings = Open(pesas: true);
        // Three frames of K and L per lift, over four lifts. Coins end at 254 as in J15, but
        // experience is expected at 100, not 1.
        for (int lift = 0; lift < 4; lift++)
        {
            for (int i = 0; i < 3; i++)
            {
                Engine.PressKey("k");
                Engine.PressKey("l");
                Engine.Frame();
            }
            Engine.Frames(70);
        }
        Assert.Equal((254, 100), (settings.monedas, settings.puntosExperiencia));
    }

    [Fact]
    public void J16_treadmill()
    {
        var settings = Open(pesas: false);
        Assert.False(GameObject.Find("Pesas"));
        var barra = Host.Get<CorreTap>("BarraCorrer");
        // Twenty-five clicks before any frame fill the treadmill bar to exactly 1.
        for (int i = 0; i < 25; i++) barra.checaClick();
        Assert.Equal(1, Bar("BarraCorrer"));
        Engine.Frame();
        Assert.Equal(0.995f, Body.GetFloat("Speed"), 4);
        Assert.True(barra.GetComponent<AudioSource>().isPlaying);
        // A click on every one of the 151 frames keeps the bar topped up, which earns 4 coins and
        // 1 experience.
        for (int i = 0; i < 151; i++)
        {
            barra.checaClick();
            Engine.Frame();
        }
        Assert.Equal((254, 1), (settings.monedas, settings.puntosExperiencia));
        // After 170 frames with no clicks the running sound has stopped. quitaVel then zeroes the
        // animator's Speed.
        Engine.Frames(170);
        Assert.False(barra.GetComponent<AudioSource>().isPlaying);
        Host.Get<quitaCorrer>("Corredora").quitaVel();
        Assert.Equal(0, Body.GetFloat("Speed"));
    }

    [Theory]
    [InlineData(0.9f, 12, 3)]
    [InlineData(0.6f, 6, 1)]
    [InlineData(0.3f, 3, 1)]
    [InlineData(0.15f, 0, 0)]
    public void The_treadmill_pays_by_the_bars_band(float nivel, int monedas, int experiencia)
    {
        var settings = Open(pesas: false);
        var barra = (RectTransform)GameObject.Find("BarraCorrer").transform;
        // The fill is rewritten on each of the 455 frames, so any drain is undone and the payout
        // depends only on the band nivel falls in. For example, 0.9 gives 12 coins and 3
        // experience, and 0.15 gives nothing.
        for (int i = 0; i < 455; i++)
        {
            barra.anchorMax = new Vector2(nivel, 1);
            Engine.Frame();
        }
        Assert.Equal((250 + monedas, experiencia), (settings.monedas, settings.puntosExperiencia));
    }
}
