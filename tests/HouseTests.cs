/*
 * Checks the house scene: where and how large the character appears for a given sex and weight,
 * sliding between rooms, the closet drop-down, clothing, skin and face changes kept in PlayerPrefs
 * and Settings, the room guide, idle hints and moving decor. House writes Sexo and Peso to
 * PlayerPrefs and sets Settings.lugarCasa before loading "main", so the scene reads them as it
 * starts. Worn(tag) gives the name of the one child under the object with that tag, or null when
 * the slot is empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HouseTests
{
    static void House(int sexo = 0, int peso = 22, byte lugar = 0)
    {
        Host.Start();
        PlayerPrefs.SetInt("Sexo", sexo);
        PlayerPrefs.SetInt("Peso", peso);
        Host.Get<Settings>("Settings").lugarCasa = lugar;
        Engine.Load("main");
        Engine.Frame();
    }

    /// <summary>
    /// SingleOrDefault throws if a slot holds two children, so every Worn call also asserts that at
    /// most one item is worn there.
    /// </summary>
    static string Worn(string tag) => GameObject.FindGameObjectWithTag(tag).transform.Cast<Transform>().Select(t => t.name).SingleOrDefault();

    [Fact]
    public void J7_house_rooms_and_closet()
    {
        House(sexo: 1, peso: 36, lugar: 1);
        var nino = GameObject.Find("Personaje").transform;
        Assert.Equal(new Vector3(0, -28, 90), nino.position);
        Assert.Equal(1 + 2.5f * 0.0285714f, nino.GetChild(0).localScale.x, 4);
        var strip = (RectTransform)GameObject.Find("Salas").transform;
        // With lugar 1 the room strip starts offset by -1080. The clothing room sits at -2160.
        Assert.Equal(-1080, strip.offsetMin.x);

        var sala = Host.Get<CambiaSala>("Salas");
        // Asking for "ejercicio" and, a frame later, "ropa" must still end on "ropa". Twenty
        // frames in, the strip is strictly between the two offsets, so it slides rather than
        // jumps.
        sala.CambiaEscenario("ejercicio");
        Engine.Frame();
        sala.CambiaEscenario("ropa");
        Engine.Frames(20);
        Assert.InRange(strip.offsetMin.x, -2159, -1081);
        Engine.Frames(200);
        Assert.Equal(-2160, strip.offsetMin.x);
        // In the clothing room the character is lowered and turned to yaw 0.
        Assert.Equal(-90, nino.localPosition.y);
        Assert.Equal(0, nino.eulerAngles.y);

        // Opening the shirt drawer shows its "1Camisas" panel and hides the room buttons. The
        // closet then descends to offsetMin.y at or below 300.
        sala.bajaClo("Camisas");
        var closet = (RectTransform)GameObject.Find("Closet").transform;
        Assert.True(closet.Find("1Camisas").gameObject.activeSelf);
        Assert.False(sala.Botones.activeSelf);
        Engine.Frames(500);
        Assert.True(closet.offsetMin.y <= 300);
        // Closing the closet raises it to 3500 or more, hides the shirt panel and brings the room
        // buttons back.
        sala.subeClo();
        Engine.Frames(400);
        Assert.True(closet.offsetMin.y >= 3500);
        Assert.False(closet.Find("1Camisas").gameObject.activeSelf);
        Assert.True(sala.Botones.activeSelf);
    }

    [Fact]
    public void J8_clothes_skin_and_face()
    {
        Host.Start();
        // The stored colour string is expected to reach the skin material as RGBA hex, which is
        // orange (1, 127/255, 0) here.
        PlayerPrefs.SetString("Color", "FF7F00FF");
        // Registering a GORRA prefab under "Gear/GORRA" lets the "aGORRA" request below find
        // something to instantiate.
        Engine.Register("Gear/GORRA", Engine.Prefab("GORRA"));
        Engine.Load("main");
        Engine.Frame();
        Assert.Equal(("CABELLO_01_a(Clone)", null), (Worn("Cabello"), Worn("Accesorio")));
        Assert.Equal(("ZAPATOS_02_a(Clone)", "ZAPATOS_02_a(Clone)"), (Worn("TenisDer"), Worn("TenisIzq")));
        var ropa = GameObject.Find("Personaje").GetComponent<ponRopa>();
        Assert.Equal(new Color(1, 127 / 255f, 0), ropa.piel.color);

        var cambia = Host.Get<CambiaRopa>("Ropa");
        // The first letter of the argument picks the slot ("c" for hair, "a" for accessory, going
        // by the asserts). The rest names the item, and it is saved to PlayerPrefs and, for hair,
        // to Settings.cabello.
        cambia.cambiaRopa("cCABELLO01_S");
        cambia.cambiaRopa("aGORRA");
        Engine.Frame();
        Assert.Equal(("CABELLO01_S(Clone)", "GORRA(Clone)"), (Worn("Cabello"), Worn("Accesorio")));
        Assert.Equal("CABELLO01_S", PlayerPrefs.GetString("Cabello"));
        Assert.Equal("CABELLO01_S", Host.Get<Settings>("Settings").cabello);
        // "nada" empties the accessory slot, and "nada" itself is stored as the saved accessory.
        cambia.cambiaRopa("anada");
        Engine.Frame();
        Assert.Null(Worn("Accesorio"));
        Assert.Equal("nada", PlayerPrefs.GetString("Accesorio"));

        ropa.cambiaCara(3);
        Assert.Equal("cara3", ropa.cara.mainTexture.name);
    }

    [Fact]
    public void An_unparsable_skin_colour_leaves_the_material()
    {
        Host.Start();
        // This colour string has nine hex digits and cannot be parsed, so the skin keeps the
        // material's white.
        PlayerPrefs.SetString("Color", "100800FF0");
        Engine.Load("main");
        Engine.Frame();
        Assert.Equal(Color.white, GameObject.Find("Personaje").GetComponent<ponRopa>().piel.color);
    }

    [Fact]
    public void J10_guides()
    {
        House();
        var tutorial = Host.Get<Tutorial>("Tutorial");
        var panel = (RectTransform)tutorial.tutorial.transform;
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal("¡Hola!, bienvenido a Fitkids", tutorial.texto.text);
        // The welcome panel slides in until offsetMin reaches zero. Nine advances reach the last
        // line, and the tenth slides the panel out and writes TutCuarto = 1.
        Engine.Frames(250);
        Assert.Equal(Vector2.zero, panel.offsetMin);
        for (int i = 0; i < 9; i++) tutorial.avanzaTut();
        Assert.Equal("dando click en la prenda que desees cambiar de tu personaje", tutorial.texto.text);
        tutorial.avanzaTut();
        Engine.Frames(200);
        Assert.True(panel.offsetMin.x >= 1500);
        Assert.Equal(1, PlayerPrefs.GetInt("TutCuarto"));

        // On a reload with TutCuarto set, the guide panel stays inactive.
        Engine.Load("main");
        Engine.Frame();
        Assert.False(Host.Get<Tutorial>("Tutorial").tutorial.activeSelf);
    }

    [Fact]
    public void Guides_1_and_2_never_open_on_load()
    {
        House();
        var tutorial = Host.Make("OtraGuia").AddComponent<Tutorial>();
        tutorial.tutorial = Host.Ui("OtroPanel");
        tutorial.tutorial.SetActive(false);
        // A second Tutorial with iniciar set to 2 and an inactive panel must stay closed after a
        // frame.
        tutorial.iniciar = 2;
        Engine.Frame();
        Assert.False(tutorial.tutorial.activeSelf);
    }

    [Fact]
    public void J22_idle_hints()
    {
        House();
        var manitas = new[] { Host.Ui("ManitaIzq"), Host.Ui("ManitaDer") };
        var idle = Host.Make("Inactividad").AddComponent<Inactividad>();
        idle.manitas = manitas;
        idle.personaje = true;
        var cara = GameObject.Find("Personaje").GetComponent<ponRopa>().cara;
        // Hands are still hidden at 140 idle frames and shown by 160. The face changes to "cara3"
        // by frame 510 and to "cara7" by frame 2010.
        Engine.Frames(140);
        Assert.False(manitas[0].activeSelf);
        Engine.Frames(20);
        Assert.True(manitas.All(m => m.activeSelf));
        Engine.Frames(350);
        Assert.Equal("cara3", cara.mainTexture.name);
        Engine.Frames(1500);
        Assert.Equal("cara7", cara.mainTexture.name);
        // Any mouse press counts as activity: it hides the hands and resets the face to "cara2".
        Engine.PressMouse(Vector2.zero);
        Engine.Frame();
        Assert.False(manitas[1].activeSelf);
        Assert.Equal("cara2", cara.mainTexture.name);

        var hint = Host.Ui("Pista", null, typeof(Image));
        var texto = Host.Label("TextoPista", hint.transform);
        // With desactivaEnTiempo 2, the label is mid-fade at 26 frames and the image is nearly
        // opaque by 86. The hint is still active at 106 frames and gone by 156.
        hint.AddComponent<desactivaElemento>().desactivaEnTiempo = 2;
        Engine.Frames(26);
        Assert.InRange(texto.color.a, 0.3f, 0.7f);
        Engine.Frames(60);
        Assert.True(hint.GetComponent<Image>().color.a > 0.95f);
        Engine.Frames(20);
        Assert.True(hint.activeSelf);
        Engine.Frames(50);
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void J23_moving_decor()
    {
        Host.Start();
        var manita = Host.Ui("Manita").AddComponent<mueveManita>();
        manita.x = true;
        var rebote = Host.Make("Rebote").AddComponent<giroRebote>();
        Host.Make("Girador").AddComponent<girador>().velocidad = 90;
        var nube = Host.Make("Nube").AddComponent<mueveNubes>();
        nube.velocidad = 10;
        var creditos = Host.Make("Creditos", null, typeof(MueveCreditos));
        Engine.Frames(10);
        Assert.Equal(0.4f, manita.transform.position.x, 3);
        // Placing the cloud just inside x = 15 makes it wrap to -15 on the next frame.
        nube.transform.localPosition = new Vector3(14.9f, 0, 0);
        Engine.Frame();
        Assert.Equal(-15, nube.transform.localPosition.x);
        float min = 0, max = 0;
        for (int i = 0; i < 39; i++)
        {
            Engine.Frame();
            var z = rebote.transform.eulerAngles.z;
            // eulerAngles.z is reported from 0 to 360, so values over 180 are shifted down by 360
            // to give signed swing limits of roughly ±14 to ±18 degrees.
            min = System.Math.Min(min, z > 180 ? z - 360 : z);
            max = System.Math.Max(max, z > 180 ? z - 360 : z);
        }
        Assert.True(min < -14 && min > -18 && max > 14 && max < 18);
        // By this point 50 frames have run, and a girador at velocidad 90 is expected at 90
        // degrees.
        Assert.Equal(90, GameObject.Find("Girador").transform.eulerAngles.z, 1);
        Assert.Equal(8, creditos.transform.localPosition.y, 2);
    }
}
