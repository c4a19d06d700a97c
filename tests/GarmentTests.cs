/*
 * Checks that the chosen character wears skinned garments whose bones point into the character's
 * own hierarchy, and that ChangeGear swaps or removes garments by type. PickCharacter starts the
 * host, loads the splash scene, picks character 0 through the "Registro" component and returns the
 * spawned "Personaje". Worn is what most asserts compare against. The last test builds a clothing
 * prefab and an avatar by hand, so it checks Stitcher apart from any scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarmentTests
{
    static GameObject PickCharacter()
    {
        Host.Start();
        Engine.Load("splash");
        Engine.Frame();
        // The frame after the load runs the splash scene's startup before the registry is asked to
        // place character 0, and the next frame lets that character exist before GameObject.Find
        // looks for it.
        Host.Get<RegistroAux>("Registro").personajePon(0);
        Engine.Frame();
        return GameObject.Find("Personaje");
    }

    /// <summary>
    /// Enumerating a Transform yields only its direct children, in sibling order, so this lists
    /// top-level garments only. Array equality in the asserts is order-sensitive.
    /// </summary>
    static string[] Worn(GameObject personaje) =>
        personaje.transform.Cast<Transform>().Where(t => t.GetComponent<SkinnedMeshRenderer>() != null).Select(t => t.name).ToArray();

    [Fact]
    public void J9_garments()
    {
        var personaje = PickCharacter();
        Assert.Equal(new[] { "CAMISA_01", "PANTALONES_03" }, Worn(personaje));
        var bones = personaje.transform.Find("CAMISA_01").GetComponent<SkinnedMeshRenderer>().bones;
        Assert.Equal(new[] { "Hips", "Spine", "Panza" }, bones.Select(b => b.name));
        // Each bone's root must be the character itself, not the garment prefab, so the bones were
        // rebound to the avatar's skeleton.
        Assert.All(bones, b => Assert.Same(personaje.transform, b.root));

        var gear = personaje.GetComponent<ChangeGear>();
        // Equipping VESTIDO_02 under "Camisa" replaces CAMISA_01. The expected order puts the new
        // garment after the trousers that were already there.
        gear.EquipItem("Camisa", "VESTIDO_02");
        Engine.Frame();
        Assert.Equal(new[] { "PANTALONES_03", "VESTIDO_02" }, Worn(personaje));
        gear.UnequipItem("Pantalon", "PANTALONES_03");
        Engine.Frame();
        Assert.Equal(new[] { "VESTIDO_02" }, Worn(personaje));
    }

    [Fact]
    public void A_garment_worn_in_the_house_binds_to_the_characters_bones_and_is_kept_on_restart()
    {
        Host.Start();
        Engine.Load("main");
        Engine.Frame();
        // Marks the room guide as finished, the same key HouseTests expects to be 1 once the guide
        // closes.
        PlayerPrefs.SetInt("TutCuarto", 1);
        var personaje = GameObject.Find("Personaje");
        personaje.GetComponent<ChangeGear>().EquipItem("Camisa", "VESTIDO_02");
        Engine.Frame();
        var bones = personaje.transform.Find("VESTIDO_02").GetComponent<SkinnedMeshRenderer>().bones;
        // Bone parents are checked here instead of bone names, so this test pins the avatar's
        // hierarchy one level up.
        Assert.Equal(new[] { "Modelo", "Hips", "Torso" }, bones.Select(b => b.parent.name));

        // A restart keeps what was persisted, so the dress equipped before the restart is still
        // worn after "main" loads again.
        Host.Start(restart: true);
        Engine.Load("main");
        Engine.Frame();
        Assert.Equal(new[] { "VESTIDO_02", "PANTALONES_03" }, Worn(GameObject.Find("Personaje")));
    }

    [Fact]
    public void Equipping_a_type_that_no_entry_has_changes_nothing()
    {
        var personaje = PickCharacter();
        // "Zapato" matches no gear entry, so the worn list stays exactly what the pick produced.
        personaje.GetComponent<ChangeGear>().EquipItem("Zapato", "CAMISA_01");
        Engine.Frame();
        Assert.Equal(new[] { "CAMISA_01", "PANTALONES_03" }, Worn(personaje));
    }

    [Fact]
    public void Stitcher_maps_a_bone_missing_in_the_avatar_to_null_and_copies_every_renderer()
    {
        Host.Start();
        var ropa = Engine.Prefab("Capa");
        // The clothing renderer binds "Hips" and "Ala", but the avatar built next has only "Hips",
        // which makes one bone resolvable and the other not.
        ropa.AddComponent<SkinnedMeshRenderer>().bones = new[] { Host.Make("Hips", ropa.transform).transform, Host.Make("Ala", ropa.transform).transform };
        var avatar = Host.Make("Avatar");
        var hips = Host.Make("Hips", avatar.transform);
        Host.Make("Manga", ropa.transform).AddComponent<SkinnedMeshRenderer>().bones = new[] { ropa.transform.Find("Hips") };
        // The asserts read the object that Stitch returns: bones are matched by name, the
        // unmatched "Ala" maps to null, and the child "Manga" renderer is remapped as well.
        var parte = new Stitcher().Stitch(ropa, avatar);
        Assert.Equal(new[] { hips.transform, null }, parte.GetComponent<SkinnedMeshRenderer>().bones);
        Assert.Equal(new[] { hips.transform }, parte.transform.Find("Manga").GetComponent<SkinnedMeshRenderer>().bones);
    }
}
