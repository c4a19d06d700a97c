/*
 * Xunit tests that drive the AR farm scene through the Host and Engine statics. Farm builds the
 * scene, Open registers and loads it with a saved Carne count, and Tap turns a world point into a
 * screen press. The first test follows one tap from the spawned food through the counters and
 * saved keys, then checks the two animals' walking. The other tests set the device's acceleration,
 * cameras or gyroscope support before or after loading and check how the camera view responds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class FarmTests
{
    /// <summary>
    /// Each site gives the name of its tappable object, its food name (used in the prefab name
    /// "AR_" + food), and its x, y position on the plane z = 10.
    /// </summary>
    static readonly (string nombre, string comida, float x, float y)[] Sitios =
    {
        ("limon", "Limon", -2, 3), ("aguacate", "Aguacate", 0, 3), ("maizal", "Maiz", 2, 3), ("manzano", "Manzana", -2, 0),
        ("tomate", "Jitomate", 0, 0), ("pollo", "Pollo", 2, 0), ("granero", "Huevo", -2, -3), ("vaca", "Carne", 2, -3),
    };

    /// <summary>The AR farm: the gyro camera, the tappable trees and animals, "Receptor" and the counters.</summary>
    static void Farm()
    {
        var camara = Host.Make("Main Camera", null, typeof(Camera));
        camara.tag = "MainCamera";
        var gyro = camara.AddComponent<GyroCamera>();
        gyro.background = Host.Ui("Fondo", null, typeof(RawImage)).GetComponent<RawImage>();
        gyro.fit = gyro.background.gameObject.AddComponent<AspectRatioFitter>();
        gyro.texto = Host.Label("Datos");
        gyro.botonesLados = new[] { Host.Ui("Izquierda", null, typeof(ButtonPressed)), Host.Ui("Derecha", null, typeof(ButtonPressed)) };
        gyro.botonesLados[1].GetComponent<ButtonPressed>().opcion = 2;
        gyro.backAux = Host.Ui("FondoAux", null, typeof(NoARPlease));
        gyro.nubes = Host.Make("Nubes");
        // The side buttons, backdrop and clouds start inactive; the no-gyroscope test finds them
        // active after load, so the scene's scripts must turn them on.
        foreach (var g in gyro.botonesLados.Append(gyro.backAux).Append(gyro.nubes)) g.SetActive(false);

        var recolector = Host.Make("Recolector").AddComponent<RecolectorComida>();
        // One prefab per site, in the same order as posiciones, so index i pairs a food with its
        // "Sale" + name spawn point.
        recolector.alimentos = Sitios.Select(s => Engine.Prefab("AR_" + s.comida, typeof(MovedorACamara))).ToArray();
        recolector.posiciones = Sitios.Select(s => Host.Make("Sale" + s.nombre).transform).ToArray();
        // Each site gets a BoxCollider, which is what a tap's raycast can hit, and an Animator
        // already in the "Parado" state.
        foreach (var (nombre, _, x, y) in Sitios)
        {
            var sitio = Host.Make(nombre, null, typeof(BoxCollider), typeof(AudioSource), typeof(Animator));
            sitio.transform.position = new Vector3(x, y, 10);
            sitio.GetComponent<Animator>().Play("Parado");
            if (nombre == "pollo" || nombre == "vaca") sitio.AddComponent<CaminaAnimal>().vaca = nombre == "vaca";
        }
        Host.Ui("Receptor").AddComponent<AnimaUI>().velocidad = 50;
        ((RectTransform)GameObject.Find("Receptor").transform).offsetMin = new Vector2(1500, 0);
        KitchenTests.Counters();
    }

    static GyroCamera Open()
    {
        Host.Scenes["granja"] = Farm;
        Host.Start();
        // Carne is saved as 5 before the scene loads; the cow-tap assertion expecting Carne 5
        // depends on this order.
        PlayerPrefs.SetInt("Carne", 5);
        Engine.Frame();
        Engine.Load("granja");
        Engine.Frame();
        return Host.Get<GyroCamera>("Main Camera");
    }

    /// <summary>
    /// Maps a world x, y to pixels for an unrotated camera at the origin with orthographic size 5
    /// on 1080 × 1920: the view is 5.625 wide and 10 high, so Tap(-2, 3) presses at (156, 1536).
    /// </summary>
    static void Tap(float x, float y)
    {
        Engine.PressMouse(new Vector2((x / 5.625f + 0.5f) * 1080, (y / 10 + 0.5f) * 1920));
        Engine.Frames(2);
    }

    [Fact]
    public void J20_AR_farm()
    {
        var gyro = Open();
        Assert.True(((WebCamTexture)gyro.background.texture).isPlaying);
        Assert.Equal(1080 / 1920f, gyro.fit.aspectRatio);
        Assert.Equal("Camera Container", gyro.transform.parent.name);
        Assert.False(gyro.backAux.activeSelf);
        Input.gyro.rotationRateUnbiased = new Vector3(0, 10, 0);
        Engine.Frame();
        Assert.Equal(337, gyro.transform.eulerAngles.y, 3);
        Input.gyro.rotationRateUnbiased = Vector3.zero;
        // Rotation is reset so that Tap's mapping, which assumes an unrotated camera, hits the
        // intended site.
        gyro.transform.rotation = Quaternion.identity;

        var settings = Host.Get<Settings>("Settings");
        var receptor = (RectTransform)GameObject.Find("Receptor").transform;
        Tap(-2, 3);
        var limon = GameObject.Find("AR_Limon(Clone)");
        Assert.Same(GameObject.Find("Salelimon").transform, limon.transform.parent);
        Assert.Equal(1, settings.Limon);
        Assert.Equal("1", Host.Get<ChecaComidas>("ChecaComidas").Lim.text);
        Engine.Frames(35);
        Assert.Equal(0, receptor.offsetMin.x);
        // The expected rise is 36 × 12 × 0.02 = 8.64.
        Assert.Equal(36 * 12 * 0.02f, limon.transform.localPosition.y, 3);
        Engine.Frames(38);
        // Passes once the clone reads as false through Object's bool conversion, as a destroyed
        // object does in Unity.
        Assert.False(limon);
        Engine.Frames(30);
        Assert.True(receptor.offsetMin.x >= 1500);

        Tap(2, -3);
        // Tapping the cow leaves the preset Carne at 5 and raises Leche from 0 to 1.
        Assert.Equal((5, 1), (settings.Carne, settings.Leche));
        Assert.True(Host.Get<AudioSource>("vaca").isPlaying);
        Engine.Frames(80);
        Engine.Load("main");
        Engine.Frame();
        // After loading another scene, the farm's counts must already be saved to PlayerPrefs.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Limon"), PlayerPrefs.GetInt("Leche")));

        Engine.Load("granja");
        Engine.Frame();
        Transform pollo = GameObject.Find("pollo").transform, vaca = GameObject.Find("vaca").transform;
        pollo.GetComponent<Animator>().Play("CaminaPollo");
        vaca.GetComponent<Animator>().Play("CaminaVaca");
        Engine.Frames(10);
        // After 10 frames the chicken faces 180 and has moved from z 10 to 9.8; the cow faces 0
        // and is at 10.2.
        Assert.Equal((180f, 10 - 0.2f), (pollo.eulerAngles.y, pollo.position.z), new Close());
        Assert.Equal((0f, 10 + 0.2f), (vaca.eulerAngles.y, vaca.position.z), new Close());
        pollo.GetComponent<Animator>().Play("VueltaPollo");
        Engine.Frames(11);
        // Expected yaw is 180 − 10 × 37 × 0.02 = 172.6 degrees.
        Assert.Equal(180 - 10 * 37 * 0.02f, pollo.eulerAngles.y, 2);
        pollo.GetComponent<Animator>().Play("Come");
        Engine.Frames(2);
        var y = pollo.eulerAngles.y;
        pollo.GetComponent<Animator>().Play("CaminaPollo");
        Engine.Frame();
        // Going from "Come" back to "CaminaPollo" turns the chicken half a turn in one frame; the
        // modulo keeps the expected value in 0..360.
        Assert.Equal((y + 180) % 360, pollo.eulerAngles.y, 2);
    }

    /// <summary>
    /// Compares both floats to within 1e-3; the constant hash keeps close but unequal tuples from
    /// being told apart by hash.
    /// </summary>
    class Close : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 1e-3 && System.Math.Abs(a.Item2 - b.Item2) < 1e-3;
        public int GetHashCode((float, float) a) => 0;
    }

    [Fact]
    public void Tilting_the_device_pitches_the_view()
    {
        var gyro = Open();
        Engine.Acceleration = new Vector3(0, -0.5f, 0);
        Engine.Frame();
        var x = gyro.transform.eulerAngles.x;
        Engine.Acceleration = new Vector3(0, -0.4f, 0);
        Engine.Frame();
        // Raising acceleration.y by 0.1 must raise the pitch by 9 degrees.
        Assert.Equal(9, gyro.transform.eulerAngles.x - x, 3);
    }

    [Fact]
    public void Without_a_rear_camera_or_a_gyroscope_the_farm_shows_the_backdrop_and_the_side_buttons_move_the_camera()
    {
        Host.Scenes["granja"] = Farm;
        Host.Start();
        // Only a front-facing camera and no gyroscope are set, after Host.Start and before the
        // scene loads.
        Engine.Cameras = new[] { new WebCamDevice("Frontal", true) };
        Engine.SupportsGyroscope = false;
        Engine.Load("granja");
        Engine.Frame();
        var gyro = Host.Get<GyroCamera>("Main Camera");
        Assert.True(gyro.backAux.activeSelf && gyro.nubes.activeSelf && gyro.botonesLados[0].activeSelf);
        Assert.Null(gyro.transform.parent);
        Assert.Equal("", gyro.texto.text);

        var adelante = gyro.botonesLados[0].GetComponent<ButtonPressed>();
        adelante.OnPointerDown(new PointerEventData(EventSystem.current));
        Engine.Frames(200);
        // Exact equality after 200 frames means the forward movement must have come to rest at z
        // 5.
        Assert.Equal(new Vector3(0, 0, 5), gyro.transform.position);
        adelante.OnPointerUp(new PointerEventData(EventSystem.current));
        var gira = gyro.botonesLados[1].GetComponent<ButtonPressed>();
        gira.OnPointerDown(new PointerEventData(EventSystem.current));
        Engine.Frames(2);
        // The button with opcion 2 turns the yaw to 358 in two frames without moving the camera.
        Assert.Equal(358, gyro.transform.eulerAngles.y, 3);
        Assert.Equal(new Vector3(0, 0, 5), gyro.transform.position);
    }

    [Fact]
    public void With_a_rear_camera_and_no_gyroscope_the_side_buttons_turn_the_view()
    {
        Host.Scenes["granja"] = Farm;
        Host.Start();
        Engine.SupportsGyroscope = false;
        Engine.Load("granja");
        Engine.Frame();
        var gyro = Host.Get<GyroCamera>("Main Camera");
        Assert.True(gyro.botonesLados[0].activeSelf && ((WebCamTexture)gyro.background.texture).isPlaying);
        var gira = gyro.botonesLados[0].GetComponent<ButtonPressed>();
        // With opcion 3, 20 frames held must give a yaw of exactly 20 degrees.
        gira.opcion = 3;
        gira.OnPointerDown(new PointerEventData(EventSystem.current));
        Engine.Frames(20);
        Assert.Equal(20, gyro.transform.eulerAngles.y, 3);
    }
}
