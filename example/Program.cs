// The start: plays a new player's first run on the stand-in engine, frame by frame, and prints
// what each screen shows. Every rule stays in src/; this does the host's part only.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Each Engine.Frame runs Start once for new scripts, then Update for all live ones, then any
    /// due coroutines, so a value set between frames is seen on the next Frame.
    /// </summary>
    static void Main()
    {
        Host.Start();
        Engine.Frame();
        Screen("title", "Settings found, new player");
        Host.Click(GameObject.Find("Jugar"), Host.Get<EligeEscena>("Jugar").elige);
        Engine.Frame();

        Screen("sign-up", "parents' question: 265");
        Host.Get<Text>("Respuesta").text = "265";
        Host.Get<checaPadres>("Padres").checaRespuesta();
        // 200 frames of 0.02 s each, four seconds of game time.
        Engine.Frames(200);
        Console.WriteLine("  gate panel slid out to x = " + ((RectTransform)GameObject.Find("Padres").transform).offsetMin.x);
        Host.Get<RegistroAux>("Registro").personajePon(0);
        Host.Get<Slider>("SliderPeso").value = 30;
        Engine.Frame();
        Console.WriteLine("  character picked: " + GameObject.Find("Personaje").name + ", body width " +
            GameObject.Find("Personaje").transform.GetChild(0).localScale.x.ToString("0.00") + " for weight 30");
        Host.Get<Text>("Nombre").text = "Ana";
        Host.Get<Toggle>("Acepto").isOn = true;
        Host.Get<EnviaFormulario>("Formulario").MandaForm2();
        Engine.Frame();
        Console.WriteLine("  name sent: " + PlayerPrefs.GetString("Nombre") + ", weight " + PlayerPrefs.GetInt("Peso"));

        // The loop below keeps running frames for as long as "video2" stays active, and it never
        // ends if the scene never changes.
        Screen("video", "intro video playing");
        while (SceneManager.GetActiveScene().name == "video2") Engine.Frame();

        Screen("house", "room " + Room());
        Engine.Frames(2);
        Console.WriteLine("  coins " + Host.Get<Text>("TextoMonedas").text + ", calories " + Host.Get<Text>("TextoKcal").text +
            ", level " + Host.Get<Text>("TextoNivel").text + " (" + Host.Get<Text>("TextoExperiencia").text + " points)");
        Console.WriteLine("  guide: " + Host.Get<Text>("TextoTutorial").text);
        Host.Get<CambiaSala>("Salas").CambiaEscenario("alimentos");
        // 150 frames, three seconds of game time.
        Engine.Frames(150);
        Console.WriteLine("  moved to the " + Room() + ", guide: " + Host.Get<Text>("TextoTutorial").text);

        // A restart keeps PlayerPrefs, so the second run sees the name and weight saved above.
        Host.Start(restart: true);
        Engine.Frame();
        Screen("title", "player coming back");
        Host.Click(GameObject.Find("Jugar"), Host.Get<EligeEscena>("Jugar").elige);
        Engine.Frame();
        Screen(SceneManager.GetActiveScene().name, "went straight to the house, room " + Room());
    }

    /// <summary>
    /// offsetMin.x over -1080, truncated: 0 is the bedroom, -1080 the kitchen, -2160 the gym; -1079
    /// still counts as the bedroom, and -3240 or less throws IndexOutOfRangeException.
    /// </summary>
    static string Room() => new[] { "bedroom", "kitchen", "gym" }[(int)(-((RectTransform)GameObject.Find("Salas").transform).offsetMin.x / 1080)];

    static void Screen(string title, string text) =>
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] " + title + ": " + text);
}
