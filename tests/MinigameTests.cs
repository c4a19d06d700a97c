/*
 * Checks three minigames: penalty kicks, a catch game and a block breaker, including scoring,
 * lives and the coins and experience each pays into Settings. Open registers a hand-built scene
 * with a main camera at z = -10, seeds Random, loads the scene and returns a named component.
 * Prefab<T> makes a tagged prefab carrying T, and Tagged makes tagged scene objects that serve as
 * triggers. Player builds the finger-driven paddle with five life images and hidden Home and Reset
 * buttons, shared by the catch game and the block breaker.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MinigameTests
{
    static GameObject Prefab<T>(string name, string tag, params System.Type[] components) where T : Component
    {
        var g = Engine.Prefab(name, components);
        g.tag = tag;
        g.AddComponent<T>();
        return g;
    }

    static T Open<T>(string scene, System.Action build, string name) where T : Component
    {
        Host.Scenes[scene] = () =>
        {
            var camara = Host.Make("Main Camera", null, typeof(Camera));
            camara.tag = "MainCamera";
            camara.transform.position = new Vector3(0, 0, -10);
            build();
        };
        Host.Start();
        // Seeding before the load makes random spawns and layouts repeat, which the exact-position
        // asserts depend on.
        Random.InitState(7);
        Engine.Load(scene);
        Engine.Frame();
        return Host.Get<T>(name);
    }

    static GameObject Tagged(string name, string tag, params System.Type[] components)
    {
        var g = Host.Make(name, null, components);
        g.tag = tag;
        return g;
    }

    static void Penalties()
    {
        var genera = Host.Make("GeneraBalones", null, typeof(AudioSource)).AddComponent<GeneraBalon>();
        genera.marcador = Host.Label("Marcador");
        var balon = Prefab<DragAndThrow>("Balon", "Untagged", typeof(Rigidbody), typeof(BoxCollider));
        var tiro = balon.GetComponent<DragAndThrow>();
        (tiro.ThrowSpeed, tiro.ArchSpeed, tiro.velocidad) = (3, 2, 10);
        tiro.particula = Engine.Prefab("Particulas", typeof(ParticleSystem), typeof(Particulas));
        genera.balon = balon;
        // The goal trigger sits at z 20 tagged "Gol", and the out trigger at z 30 tagged "Fuera".
        Tagged("Porteria", "Gol", typeof(BoxCollider), typeof(Gol)).transform.position = new Vector3(0, 0, 20);
        Tagged("Afuera", "Fuera", typeof(BoxCollider)).transform.position = new Vector3(0, 0, 30);
        Host.Make("Portero", null, typeof(MuevePortero));
    }

    [Fact]
    public void J17_penalties()
    {
        var genera = Open<GeneraBalon>("penales", Penalties, "GeneraBalones");
        // nuevoBalon spawns a "Sphere" at (0, 0, -7). Dragging up 100 px lifts it before release.
        genera.nuevoBalon();
        var balon = GameObject.Find("Sphere");
        Assert.Equal(new Vector3(0, 0, -7), balon.transform.position);
        Engine.PressMouse(new Vector2(540, 960));
        Engine.Frame();
        Engine.MoveMouse(new Vector2(540, 1060));
        Engine.Frame();
        Assert.True(balon.transform.position.y > 0);
        Engine.ReleaseMouse(new Vector2(540, 1060));
        Engine.Frame();
        var rb = balon.GetComponent<Rigidbody>();
        Assert.True(rb.useGravity);
        Assert.Equal(4, rb.velocity.z, 3);
        // On release, gravity is on, z speed is 4, and y speed is 2 less one step of gravity at
        // 9.81 * 0.02.
        Assert.Equal(2 - 9.81f * 0.02f, rb.velocity.y, 3);
        Engine.PressMouse(Camera.main.WorldToScreenPoint(balon.transform.position));
        Engine.Frame();
        Engine.ReleaseMouse(Camera.main.WorldToScreenPoint(balon.transform.position));
        Engine.Frame();
        // Clicking the ball once it is in flight leaves its velocity unchanged.
        Assert.Equal(4, rb.velocity.z, 3);

        // A goal destroys the ball, sets the score to 1, plays the spawner's sound and starts
        // particles, which are gone within 150 frames.
        balon.SendMessage("OnTriggerEnter", Host.Get<BoxCollider>("Porteria"));
        Engine.Frame();
        Assert.False(balon);
        Assert.Equal("1", genera.marcador.text);
        Assert.True(Host.Get<AudioSource>("GeneraBalones").isPlaying);
        Assert.True(Host.Get<ParticleSystem>("Particulas(Clone)").isPlaying);
        Engine.Frames(150);
        Assert.Null(GameObject.Find("Particulas(Clone)"));

        balon = GameObject.Find("Sphere");
        balon.SendMessage("OnTriggerEnter", Host.Get<BoxCollider>("Afuera"));
        Engine.Frame();
        Assert.False(balon);
        balon = GameObject.Find("Sphere");
        // A press and release with no drag leaves the ball where it is. Within 301 frames it is
        // replaced by a new "Sphere".
        Engine.PressMouse(new Vector2(540, 960));
        Engine.Frame();
        Engine.ReleaseMouse(new Vector2(540, 960));
        Engine.Frames(301);
        Assert.False(balon);
        Assert.NotNull(GameObject.Find("Sphere"));

        var xs = Enumerable.Range(0, 600).Select(_ => { Engine.Frame(); return GameObject.Find("Portero").transform.position.x; }).ToList();
        // Over 600 frames the goalkeeper sweeps to about ±2.2 to ±2.28 on x.
        Assert.True(xs.Max() < 2.28f && xs.Max() > 2.2f && xs.Min() > -2.28f && xs.Min() < -2.2f);

        for (int i = 0; i < 4; i++) genera.golAnotado();
        genera.sumaMonedas();
        var settings = Host.Get<Settings>("Settings");
        // After four more goals, sumaMonedas is expected to leave 252 coins and 1 experience.
        Assert.Equal((252, 1), (settings.monedas, settings.puntosExperiencia));
    }

    static mueveConDedo Player(float y)
    {
        var player = Host.Make("Player").AddComponent<mueveConDedo>();
        player.transform.position = new Vector3(0, y, 0);
        Host.Label("Puntos");
        player.vidaImage = Enumerable.Range(0, 5).Select(i => Host.Ui("Vida" + i, null, typeof(Image)).GetComponent<Image>()).ToArray();
        player.Home = Host.Ui("Home");
        player.reset = Host.Ui("Reset");
        player.Home.SetActive(false);
        player.reset.SetActive(false);
        return player;
    }

    /// <summary>
    /// These prefabs are reassigned each time Catch builds its scene, so tests reach the current
    /// scene's copies through them.
    /// </summary>
    static GameObject Manzana, Dona;

    static void Catch()
    {
        var suelta = Host.Make("Expulsa", null, typeof(AudioSource)).AddComponent<SueltaCosas>();
        Manzana = Prefab<Tirado>("Manzana", "Bueno", typeof(Collider2D));
        Manzana.GetComponent<Tirado>().bueno = true;
        Dona = Prefab<Tirado>("Dona", "Malo", typeof(Collider2D));
        (suelta.buenos, suelta.malos) = (new[] { Manzana }, new[] { Dona });
        (suelta.bueno, suelta.malo) = (new AudioClip { name = "bueno" }, new AudioClip { name = "malo" });
        Player(-4);
    }

    [Fact]
    public void J18_catch_game()
    {
        var player = Open<mueveConDedo>("atrapa", Catch, "Player");
        var suelta = Host.Get<SueltaCosas>("Expulsa");
        Engine.Frames(25);
        // The dropper sits at y 7 and moves along x, at 2.6 after 25 frames and 1.6 after 35. One
        // item is out by frame 105.
        Assert.Equal(2.6f, suelta.transform.position.x, 3);
        Assert.Equal(7, suelta.transform.position.y);
        Engine.Frames(10);
        Assert.Equal(1.6f, suelta.transform.position.x, 3);
        Engine.Frames(70);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bueno").Concat(GameObject.FindGameObjectsWithTag("Malo")));

        suelta.tiempoTotal = 45;
        var dona = Object.Instantiate(Dona, Vector3.zero, Quaternion.identity);
        // A dropped donut falls 3 units in 25 frames with tiempoTotal at 45.
        Engine.Frames(25);
        Assert.Equal(-3, dona.transform.position.y, 3);

        // A press at x 810 of a 1080 px wide screen puts the paddle at 1.406, and dragging to the
        // right edge moves it to 2.5125.
        Engine.PressMouse(new Vector2(810, 500));
        Engine.Frame();
        Assert.Equal(1.406f, player.transform.position.x, 2);
        Engine.MoveMouse(new Vector2(1080, 500));
        Engine.Frame();
        Assert.Equal(2.5125f, player.transform.position.x, 3);

        // Catching an apple gives "1 Pts" and the "bueno" clip. A donut hides the last life image,
        // index 4, so lives are lost from the end.
        player.SendMessage("OnTriggerEnter2D", Object.Instantiate(Manzana).GetComponent<Collider2D>());
        Assert.Equal(("1 Pts", "bueno"), (GameObject.Find("Puntos").GetComponent<Text>().text, suelta.GetComponent<AudioSource>().clip.name));
        player.SendMessage("OnTriggerEnter2D", Object.Instantiate(Dona).GetComponent<Collider2D>());
        Assert.False(player.vidaImage[4].enabled);
        // An apple placed just above y = -6 falls past the paddle within 2 frames and costs the
        // next life, index 3.
        Object.Instantiate(Manzana, new Vector3(0, -5.99f, 0), Quaternion.identity);
        Engine.Frames(2);
        Assert.False(player.vidaImage[3].enabled);
        Assert.True(player.vidaImage[2].enabled);

        // Three golpe calls take the last three lives and show Home and Reset. A catch after that
        // adds no points.
        player.golpe();
        player.golpe();
        player.golpe();
        Engine.Frame();
        Assert.True(player.Home.activeSelf && player.reset.activeSelf);
        player.SendMessage("OnTriggerEnter2D", Object.Instantiate(Manzana).GetComponent<Collider2D>());
        Assert.Equal(1, player.puntos);

        player.puntos = 40;
        // Forty points are expected to pay 10 coins here, 250 to 260.
        player.sumaMonedas();
        Assert.Equal(260, Host.Get<Settings>("Settings").monedas);
    }

    [Fact]
    public void A_good_item_missed_after_the_last_life_costs_nothing()
    {
        var player = Open<mueveConDedo>("atrapa", Catch, "Player");
        // Five donuts take every life. An apple missed afterwards is destroyed without touching
        // the lives, and the same 40 points pay only 4 coins.
        for (int i = 0; i < 5; i++) player.SendMessage("OnTriggerEnter2D", Object.Instantiate(Dona).GetComponent<Collider2D>());
        Engine.Frame();
        var manzana = Object.Instantiate(Manzana, new Vector3(0, -5.99f, 0), Quaternion.identity);
        Engine.Frames(3);
        Assert.True(player.vidaImage.All(v => !v.enabled) && !manzana);
        player.puntos = 40;
        player.sumaMonedas();
        Assert.Equal(254, Host.Get<Settings>("Settings").monedas);
    }

    static void Blocks(sbyte aguante)
    {
        var paredes = Host.Make("Paredes");
        Tagged("Techo", "techo", typeof(Collider2D)).transform.SetParent(paredes.transform);
        Tagged("ParedDer", "pared", typeof(Collider2D)).transform.SetParent(paredes.transform);
        Tagged("ParedIzq", "pared", typeof(Collider2D)).transform.SetParent(paredes.transform);
        // PonParedes is added after the three walls are parented, and J19 expects it to place them
        // at the top and the two sides.
        paredes.AddComponent<PonParedes>();
        Tagged("Fondo", "Finish", typeof(Collider2D));
        var pon = Host.Make("GeneraBloques").AddComponent<PonBloques>();
        var bloque = Prefab<BloqueArkanoid>("Bloque", "Malo");
        bloque.GetComponent<BloqueArkanoid>().aguante = aguante;
        pon.bloques = new[] { bloque };
        pon.indestructible = Prefab<BloqueArkanoid>("Muro", "Malo");
        pon.indestructible.GetComponent<BloqueArkanoid>().indestructible = true;
        pon.premio = Prefab<BloqueArkanoid>("BloquePremio", "Malo");
        var premio = pon.premio.GetComponent<BloqueArkanoid>();
        (premio.aguante, premio.premio, premio.premioG) = (aguante, true, Prefab<Premio>("Premio", "Gol", typeof(Collider2D)));
        var player = Player(-4);
        var pelota = Host.Make("Pelota", player.transform, typeof(Rigidbody2D), typeof(AudioSource), typeof(Pelota));
        // The ball starts as a child of the paddle, 0.3 units above it.
        pelota.transform.localPosition = Vector3.up * 0.3f;
    }

    static BloqueArkanoid[] Breakable() =>
        GameObject.Find("Contenedor").GetComponentsInChildren<BloqueArkanoid>().Where(b => !b.indestructible).ToArray();

    static void Hit(GameObject pelota, BloqueArkanoid bloque) => pelota.SendMessage("OnCollisionEnter2D", new Collision2D(bloque.gameObject));

    [Fact]
    public void J19_block_breaker()
    {
        var pon = Open<PonBloques>("bloques", () => Blocks(1), "GeneraBloques");
        var paredes = GameObject.Find("Paredes").transform;
        // The walls are expected at y 5 and x ±2.8125, with every block inside those bounds and
        // restantes equal to the breakable count.
        Assert.Equal((5f, 2.8125f, -2.8125f), (paredes.GetChild(0).position.y, paredes.GetChild(1).position.x, paredes.GetChild(2).position.x));
        var bloques = GameObject.Find("Contenedor").GetComponentsInChildren<BloqueArkanoid>();
        Assert.True(bloques.Length > 20);
        Assert.All(bloques, b => Assert.True(b.transform.position.y > 0 && b.transform.position.y < 5 && System.Math.Abs(b.transform.position.x) < 2.8125f));
        Assert.Equal(Breakable().Length, pon.restantes);

        var pelota = GameObject.Find("Pelota");
        var rb = pelota.GetComponent<Rigidbody2D>();
        Engine.PressMouse(new Vector2(540, 200));
        Engine.Frame();
        // A press detaches the ball from the paddle and launches it straight up at 6.
        Assert.Equal((0f, 6f), (rb.velocity.x, rb.velocity.y));
        Assert.Null(pelota.transform.parent);
        rb.velocity = new Vector2(2, 6);
        pelota.SendMessage("OnTriggerEnter2D", Host.Get<Collider2D>("ParedDer"));
        pelota.SendMessage("OnTriggerEnter2D", Host.Get<Collider2D>("Techo"));
        // The side wall flips x and the ceiling flips y, so (2, 6) becomes (-2, -6).
        Assert.Equal((-2f, -6f), (rb.velocity.x, rb.velocity.y));

        var player = Host.Get<mueveConDedo>("Player");
        var premio = Breakable().First(b => b.premio);
        Hit(pelota, premio);
        Engine.Frame();
        Assert.False(premio);
        var caida = GameObject.Find("Premio(Clone)");
        var y = caida.transform.position.y;
        Engine.Frames(25);
        // The prize falls 2 units in 25 frames. Hitting its block and catching it together come to
        // 51 points.
        Assert.Equal(y - 2, caida.transform.position.y, 3);
        player.SendMessage("OnTriggerEnter2D", caida.GetComponent<Collider2D>());
        Assert.Equal(51, player.puntos);

        var viejo = GameObject.Find("Contenedor");
        foreach (var b in Breakable()) Hit(pelota, b);
        Engine.Frame();
        Assert.False(viejo);
        Assert.Equal(Breakable().Length, pon.restantes);
        // Clearing the rest of the wall destroys "Contenedor", builds a new one and resets
        // restantes. Points grow by one per block not yet broken (the count minus the prize
        // already hit) plus 150, and the ball goes back to the paddle.
        Assert.Equal(51 + bloques.Count(b => !b.indestructible) - 1 + 150, player.puntos);
        Assert.Same(player.transform, pelota.transform.parent);

        // Each of four bottom hits returns the ball to the paddle. The fifth destroys the ball and
        // leaves every life image hidden.
        for (int i = 0; i < 4; i++) pelota.SendMessage("OnTriggerEnter2D", Host.Get<Collider2D>("Fondo"));
        Engine.Frame();
        Assert.Same(player.transform, pelota.transform.parent);
        pelota.SendMessage("OnTriggerEnter2D", Host.Get<Collider2D>("Fondo"));
        Engine.Frame();
        Assert.False(pelota);
        Assert.All(player.vidaImage, v => Assert.False(v.enabled));
    }

    [Fact]
    public void The_wall_is_rebuilt_only_once_all_its_breakable_blocks_are_destroyed()
    {
        var pon = Open<PonBloques>("bloques", () => Blocks(2), "GeneraBloques");
        var pelota = GameObject.Find("Pelota");
        var viejo = GameObject.Find("Contenedor");
        var bloques = Breakable();
        // With aguante 2, one hit on every block leaves the wall standing and restantes unchanged.
        // The wall only goes after the last block's second hit.
        foreach (var b in bloques) Hit(pelota, b);
        Engine.Frame();
        Assert.True(viejo);
        Assert.Equal(bloques.Length, pon.restantes);
        foreach (var b in bloques.Skip(1)) Hit(pelota, b);
        Engine.Frame();
        Assert.True(viejo);
        Hit(pelota, bloques[0]);
        Engine.Frame();
        Assert.False(viejo);
    }
}
