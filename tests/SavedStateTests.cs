/*
 * Checks that Settings persists its values: the starting coins, calorie limit, sound and level;
 * coins and calories saved before loading "inicio"; experience kept from going below zero; and the
 * starting outfit written to PlayerPrefs for each sex. The tests drive shared static Host and
 * Engine state and PlayerPrefs, so the assembly attribute runs them one at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedStateTests
{
    [Fact]
    public void J1_saved_state()
    {
        Host.Start();
        Engine.Frame();
        var settings = Host.Get<Settings>("Settings");
        Assert.Equal(250, settings.monedas);
        Assert.Equal(1200, settings.ingestaMax);
        Assert.False(settings.GetComponent<AudioSource>().mute);
        Assert.Equal(1, PlayerPrefs.GetInt("Nivel"));

        // 250 coins minus 50 gives the 200 that the copy in the loaded scene must read back.
        settings.AumentaMonedas(-50);
        settings.GuardaMonedas();
        settings.AumentaCalorias(300);
        settings.GuardaCalorias();
        SceneManager.LoadScene("inicio");
        Engine.Frame();
        // Right after the load, two Settings-tagged objects exist, and the one at index 1 is
        // expected to hold the saved values.
        var arrived = GameObject.FindGameObjectsWithTag("Settings")[1].GetComponent<Settings>();
        Assert.Equal(200, arrived.monedas);
        Assert.Equal(300, arrived.ingestaCalorica);
        Engine.Frame();
        // One frame later only the original object is left, so the duplicate is the one removed.
        Assert.Same(settings.gameObject, Assert.Single(GameObject.FindGameObjectsWithTag("Settings")));
    }

    [Fact]
    public void Experience_never_goes_below_zero()
    {
        Host.Start();
        var settings = Host.Get<Settings>("Settings");
        settings.AfectaExperiencia(10);
        // 10 minus 25 would be -15, which must stop at 0.
        settings.AfectaExperiencia(-25);
        Assert.Equal(0, settings.puntosExperiencia);
    }

    [Theory]
    [InlineData(0, "CAMISA_01", "PANTALONES_03", "CABELLO_01_a", "ZAPATOS_02_a")]
    [InlineData(1, "VESTIDO_02", "PANTALON_01_ELLA", "CABELLO01_S", "ZAPATO_02_S")]
    public void Starting_outfit_is_stored_for_each_sex(byte sexo, string camisa, string pantalon, string cabello, string tenis)
    {
        Host.Start();
        var settings = Host.Get<Settings>("Settings");
        settings.ponRopaInicial(sexo);
        // Besides the four clothing keys for the chosen sex, the accessory is always set to
        // "nada".
        Assert.Equal(new[] { camisa, pantalon, cabello, tenis, "nada" },
            new[] { PlayerPrefs.GetString("Camisa"), PlayerPrefs.GetString("Pantalon"), PlayerPrefs.GetString("Cabello"), PlayerPrefs.GetString("Tenis"), PlayerPrefs.GetString("Accesorio") });
        Assert.Equal(camisa, settings.camisa);
    }
}
