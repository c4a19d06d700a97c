/*
 * Checks the kitchen plate: buying foods from stock with coins, the tutorial's food-group rule,
 * and replacing a slot's food. It also checks eating food in "main", scoring the daily calorie
 * goal and levels, and the farm's food counters. Plate builds the "cocina" scene, and Kitchen
 * registers it, seeds stock (Carne 2, Manzana 1) and coins, optionally marks the plate tutorial
 * done, and loads it. Put mimics a player choosing a slot and then a food. OnPlate reads back
 * which food clone sits in each of the four slots.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class KitchenTests
{
    /// <summary>
    /// Each entry is name, food group, kcal and price. Plate turns each one into a sprite prefab
    /// and a button carrying those values.
    /// </summary>
    static readonly (string name, byte tipo, int kcal, int precio)[] Foods =
        { ("Carne", 2, 250, 20), ("Manzana", 1, 80, 5), ("Elote", 3, 120, 8), ("Jitomate", 0, 30, 4) };

    /// <summary>The plate screen: slots "0".."3", food buttons, the OK button and "BotonHome".</summary>
    static void Plate()
    {
        var cm = Host.Make("Cocina").AddComponent<ComidaManager>();
        GameObject[] Many(string name, int n) => Enumerable.Range(0, n).Select(i => Host.Ui(name + i)).ToArray();
        cm.cocina = Many("Pantalla", 4);
        cm.lugaresComida = Many("Lugar", 4);
        cm.letras = Many("Letra", 4);
        cm.platosExtra = Many("PlatoExtra", 4);
        cm.lupita = new[] { Host.Ui("LupitaRefri", null, typeof(Image)), Host.Ui("LupitaAlacena", null, typeof(Image)) };
        cm.texto = cm.lupita.Select(l => Host.Label("Texto" + l.name, l.transform)).ToArray();
        foreach (var l in cm.lupita) l.AddComponent<desactivaElemento>().desactivaEnTiempo = 2;
        for (int i = 0; i < 4; i++) Host.Ui(i.ToString(), null, typeof(Button));
        cm.imagen = Host.Ui("Imagen", null, typeof(Image)).GetComponent<Image>();
        cm.precio = Host.Label("Precio");
        cm.Encabezado = Host.Label("Encabezado");
        cm.monedas = Host.Label("MonedasPlato");
        cm.botonOK = Host.Ui("OK", null, typeof(alimentos));
        // Any public GameObject field of ComidaManager still unset at this point gets a UI object
        // named after the field, so the scene needs no field-by-field list.
        foreach (var f in typeof(ComidaManager).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(cm) == null))
            f.SetValue(cm, Host.Ui(f.Name));
        foreach (var (name, tipo, kcal, precio) in Foods)
        {
            var imagen = Engine.Prefab(name, typeof(SpriteRenderer));
            imagen.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name };
            var a = Host.Ui("Boton" + name, null, typeof(Button)).AddComponent<alimentos>();
            (a.tipoAlimento, a.gastoEnergetico, a.imagen, a.precio) = (tipo, kcal, imagen, precio);
        }
        Host.Make("BotonHome", null, typeof(ChangeScene));
    }

    static ComidaManager Kitchen(bool tutorial = false, int monedas = 250)
    {
        Host.Scenes["cocina"] = Plate;
        Host.Start();
        // TutPlato = 1 skips the plate tutorial. Without it the kitchen runs in tutorial mode, as
        // the tutorial test shows.
        if (!tutorial) PlayerPrefs.SetInt("TutPlato", 1);
        PlayerPrefs.SetInt("Carne", 2);
        PlayerPrefs.SetInt("Manzana", 1);
        Host.Get<Settings>("Settings").monedas = monedas;
        Engine.Frame();
        Engine.Load("cocina");
        Engine.Frame();
        return Host.Get<ComidaManager>("Cocina");
    }

    static void Put(ComidaManager cm, int slot, string food)
    {
        // Clicking a slot calls ponFondo(1). Clicking a food then calls CopiaAlimento before
        // ponFondo(0), in that order.
        Host.Click(GameObject.Find(slot.ToString()), () => cm.ponFondo(1));
        Host.Click(GameObject.Find("Boton" + food), () => { cm.CopiaAlimento(); cm.ponFondo(0); });
    }

    static string[] OnPlate(ComidaManager cm) => cm.lugaresComida.Select(l => l.transform.Cast<Transform>().Select(t => t.name).SingleOrDefault()).ToArray();

    [Fact]
    public void J11_plate()
    {
        var cm = Kitchen();
        Put(cm, 1, "Carne");
        Engine.Frame();
        Assert.Equal(new[] { null, "Carne(Clone)", null, null }, OnPlate(cm));
        Assert.Equal(90, cm.lugaresComida[1].transform.GetChild(0).localEulerAngles.z, 3);
        // Carne costs 20, so the coin label drops from 250 to 230 and stock drops from 2 to 1. The
        // placed clone is turned 90 degrees on z.
        Assert.Equal(("230", "$20", "Proteina", "Carne"), (cm.monedas.text, cm.precio.text, cm.Encabezado.text, cm.imagen.sprite.name));
        Assert.Equal(1, cm.CarneN);
        Assert.True(cm.cocina[0].activeSelf);

        // Completing the plate commits it: 250 kcal eaten, coins saved at 230, limpiarse set,
        // Carne stock saved as 1, the tutorial marked done, and a return to "main".
        cm.checaPlatoCompleto();
        Engine.Frame();
        var settings = Host.Get<Settings>("Settings");
        Assert.Equal((250, 230, true), (settings.ingestaCalorica, settings.monedas, settings.limpiarse));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Carne"), PlayerPrefs.GetInt("TutPlato")));
        Assert.Equal("main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void A_food_that_costs_more_than_the_coins_left_is_refused()
    {
        var cm = Kitchen(monedas: 10);
        Put(cm, 0, "Carne");
        // With only 10 coins against a price of 20, the refusal message shows, nothing is placed,
        // stock is kept, and completing the plate adds no calories.
        Assert.Equal("No tienes las suficientes monedas", cm.texto[1].text);
        Assert.True(cm.lupita[1].activeSelf);
        Assert.Equal(new string[4], OnPlate(cm));
        Assert.Equal(2, cm.CarneN);
        Assert.Equal("10", cm.monedas.text);
        cm.checaPlatoCompleto();
        Engine.Frame();
        var settings = Host.Get<Settings>("Settings");
        Assert.Equal((0, 10), (settings.ingestaCalorica, settings.monedas));
    }

    [Fact]
    public void The_tutorial_refuses_a_food_of_the_wrong_group_and_an_incomplete_plate()
    {
        var cm = Kitchen(tutorial: true);
        // In tutorial mode, slot 0 refuses Carne and names its group, but takes Jitomate. An
        // incomplete plate then keeps the kitchen open and TutPlato at 0.
        Put(cm, 0, "Carne");
        Assert.Equal("Este alimento es PROTEINA", cm.texto[1].text);
        Assert.Equal(new string[4], OnPlate(cm));
        Put(cm, 0, "Jitomate");
        Engine.Frame();
        Assert.Equal(new[] { "Jitomate(Clone)", null, null, null }, OnPlate(cm));
        cm.checaPlatoCompleto();
        Engine.Frame();
        Assert.Equal("cocina", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("TutPlato"));
    }

    [Fact]
    public void Replacing_a_slots_food_gives_the_old_one_back_to_stock()
    {
        var cm = Kitchen();
        Put(cm, 2, "Carne");
        Engine.Frame();
        // The replaced Carne is returned to stock and its price refunded: 250 - 20 + 20 - 5 = 245
        // coins, with Manzana stock going from 1 to 0.
        Put(cm, 2, "Manzana");
        Engine.Frame();
        Assert.Equal(new[] { null, null, "Manzana(Clone)", null }, OnPlate(cm));
        Assert.Equal((2, 0), (cm.CarneN, cm.ManzanaN));
        Assert.Equal("245", cm.monedas.text);
    }

    [Fact]
    public void J12_food_to_eat()
    {
        Host.Start();
        Engine.Load("main");
        Engine.Frame();
        var genera = Host.Get<GeneraAlimento>("Alimentos");
        genera.CreaAlimentos();
        // A second CreaAlimentos while food is out still leaves a single "Comidas(Clone)".
        genera.CreaAlimentos();
        Engine.Frame();
        Assert.Single(SceneObjects("Comidas(Clone)"));
        var comida = GameObject.Find("comidaManzana").transform;

        // Dragging from (540, 960) by 192 px right and 192 px down the screen moves the food to
        // (1, -1), which is 192 px per world unit.
        Engine.PressMouse(new Vector2(540, 960));
        Engine.Frame();
        Engine.MoveMouse(new Vector2(540 + 192, 960 - 192));
        Engine.Frame();
        Engine.ReleaseMouse(new Vector2(540 + 192, 960 - 192));
        Engine.Frame();
        Assert.Equal(1, comida.position.x, 3);
        Assert.Equal(-1, comida.position.y, 3);

        // Touching the mouth trigger plays its sound and removes the food. Only then does
        // CreaAlimentos produce a new one.
        comida.SendMessage("OnTriggerEnter", Host.Get<BoxCollider>("Boca"));
        Assert.True(Host.Get<AudioSource>("Boca").isPlaying);
        Engine.Frame();
        Assert.Empty(SceneObjects("Comidas(Clone)"));
        genera.CreaAlimentos();
        Assert.Single(SceneObjects("Comidas(Clone)"));
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so inactive leftovers are not counted.
    /// </summary>
    static GameObject[] SceneObjects(string name) => GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == name).ToArray();

    [Fact]
    public void J13_calorie_goal_and_level()
    {
        Host.Start();
        var settings = Host.Get<Settings>("Settings");
        // Day % 28 + 1 never equals today's day of the month (for example 27 gives 28, 28 gives 1,
        // 31 gives 4), so the scene always treats the load as a new day.
        settings.dia = (byte)(DateTime.Today.Day % 28 + 1);
        settings.puntosExperiencia = 190;
        settings.ingestaCalorica = 1500;
        Engine.Load("main");
        Text kcal = Host.Get<Text>("TextoKcal"), puntos = Host.Get<Text>("TextoExperiencia"), nivel = Host.Get<Text>("TextoNivel");
        Engine.Frame();
        // The day's scoring pushes 190 experience past the level threshold, so the level-up video
        // scene loads. The calorie goal is saved as 1575, intake resets to 0, and 20 experience
        // carries into level 2.
        Assert.Equal("videoSubeNivel", SceneManager.GetActiveScene().name);
        Assert.Equal(1575, PlayerPrefs.GetInt("IngMax"));
        Assert.Equal(("1500/1575", "20/200", "2"), (kcal.text, puntos.text, nivel.text));
        Assert.Equal((0, 20), (settings.ingestaCalorica, PlayerPrefs.GetInt("Experiencia")));

        Engine.Load("main");
        Engine.Frame();
        // On the next load, level 2 shows its larger threshold, 350, next to the same 20.
        Assert.Equal(("20/350", "2"), (Host.Get<Text>("TextoExperiencia").text, Host.Get<Text>("TextoNivel").text));
    }

    [Theory]
    [InlineData(1525, 130)]
    [InlineData(1425, 115)]
    [InlineData(1325, 100)]
    [InlineData(1225, 95)]
    [InlineData(1125, 90)]
    [InlineData(2175, 85)]
    public void A_new_day_scores_the_distance_from_the_goal_in_bands(int comido, int puntos)
    {
        Host.Start();
        var settings = Host.Get<Settings>("Settings");
        settings.dia = (byte)(DateTime.Today.Day % 28 + 1);
        settings.puntosExperiencia = 100;
        settings.ingestaCalorica = comido;
        Engine.Load("main");
        Engine.Frame();
        // From a start of 100, the rows expect +30, +15, 0, -5, -10 and -15 as intake moves
        // further from the goal.
        Assert.Equal(puntos, settings.puntosExperiencia);
    }

    /// <summary>The food counters of the farm, one label each.</summary>
    internal static ChecaComidas Counters()
    {
        var checa = Host.Ui("ChecaComidas").AddComponent<ChecaComidas>();
        // Every public Text field gets a label named "Cuenta" plus the field name, under the
        // counter object.
        foreach (var f in typeof(ChecaComidas).GetFields().Where(f => f.FieldType == typeof(Text)))
            f.SetValue(checa, Host.Label("Cuenta" + f.Name, checa.transform));
        return checa;
    }

    [Fact]
    public void J14_counters()
    {
        Host.Start();
        PlayerPrefs.SetInt("Carne", 4);
        PlayerPrefs.SetInt("Leche", 5);
        Host.Get<Settings>("Settings").monedas = 77;
        var checa = Counters();
        Engine.Frame();
        // Counters come from PlayerPrefs, and a missing key shows 0.
        Assert.Equal(("4", "5", "0"), (checa.Car.text, checa.Lec.text, checa.Pol.text));
        // The asserts expect two "Carn" calls to leave Carne at 5, and one "Poll" call to raise
        // both Pollo and Huevo to 1.
        checa.AumentaAlimento("Carn");
        checa.AumentaAlimento("Carn");
        checa.AumentaAlimento("Poll");
        Assert.Equal(("5", "5", "1", "1"), (checa.Car.text, checa.Lec.text, checa.Pol.text, checa.Hue.text));

        // Loading "main" shows the counters were saved to PlayerPrefs and the 77 coins reach
        // TextoMonedas.
        Engine.Load("main");
        Engine.Frame();
        Assert.Equal("77", Host.Get<Text>("TextoMonedas").text);
        Assert.Equal((5, 5, 1, 1), (PlayerPrefs.GetInt("Carne"), PlayerPrefs.GetInt("Leche"), PlayerPrefs.GetInt("Pollo"), PlayerPrefs.GetInt("Huevo")));
    }
}
