// The start does the engine's part: it builds the scenes and runs a frame per line typed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Scene 0 builds the menu and scene 1 the level; after the menu is built, each input line runs
    /// one Frame until ReadLine returns null at end of input.
    /// </summary>
    public static void Main()
    {
        SceneManager.scenes = [BuildMenu, BuildLevel];
        SceneManager.LoadSceneAsync(0);
        while (Console.ReadLine() is { } line)
            Console.WriteLine(Frame(line));
    }

    public static string Frame(string line)
    {
        // Unparsable words become 0, and the two appended zeros guarantee that axes[0] and axes[1]
        // exist even for a one-word line: "play" gives [0, 0, 0] and "1 1" gives [1, 1, 0, 0].
        float[] axes = [.. line.Split(' ').Select(a => float.TryParse(a, out var v) ? v : 0), 0, 0];
        (Input.axes["Horizontal"], Input.axes["Vertical"]) = (axes[0], axes[1]);
        // The menu is looked up before the step, so the command words reach it only while the menu
        // scene is live; in the level, Find gives null and the calls are skipped.
        var menu = Engine.Find<Menu>();
        if (line == "credits")
            menu?.Credits();
        if (line == "play")
            menu?.LoadLevelAsync(1);
        Engine.Step();
        var player = Engine.Find<Player>();
        // With no live Player, the report falls back to the menu, which must then exist.
        if (!player)
            return $"menu credits={Engine.Find<Menu>().creditsCanvas.activeSelf}";
        var t = player.transform;
        return $"level x={t.position.x:F2} y={t.position.y:F2} tilt={t.rotation.eulerAngles.x:F0} camera={Camera.main.transform.position.x:F2} sprite={player.GetComponent<SpriteRenderer>().sprite?.name} flash={player.flash.activeSelf} hazards={Engine.Live<Hazard>().Count}";
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static void AddSound()
    {
        var sound = Add<Sound>("sound");
        (sound.bubble, sound.hit, sound.death) = (Add<AudioSource>("bubble"), Add<AudioSource>("hit"), Add<AudioSource>("death"));
    }

    static void BuildMenu()
    {
        AddSound();
        Add<Menu>("menu").creditsCanvas = new GameObject("credits") { activeSelf = false };
    }

    static void BuildLevel()
    {
        AddSound();
        Add<Camera>("camera").transform.position = new(0, 0, -1);
        var spawner = Add<Spawner>("spawner");
        spawner.hazardsParent = new GameObject("hazards").transform;
        var hazard = new GameObject("hazard") { tag = "Hazard" };
        hazard.AddComponent<Collider>();
        hazard.AddComponent<Hazard>();
        // The GameObject constructor registers each object in the scene. Removing the template
        // keeps it out of physics and Update, so only copies spawned from it act.
        Engine.scene.Remove(hazard);
        spawner.hazards = [.. Enumerable.Repeat(hazard, 9)];
        var turtle = new GameObject("turtle");
        turtle.transform.rotation = Quaternion.Euler(0, 90, 90);
        turtle.AddComponent<Rigidbody>();
        turtle.AddComponent<SpriteRenderer>();
        var player = turtle.AddComponent<Player>();
        (player.walls, player.spawner, player.bSprite, player.flash) = (new GameObject("walls").transform, spawner.transform, Add<SpriteRenderer>("bottom"), new GameObject("flash") { activeSelf = false });
        // Each public Sprite field gets a Sprite named after the field, and that name is what the
        // report's sprite= shows.
        foreach (var field in typeof(Player).GetFields().Where(f => f.FieldType == typeof(Sprite)))
            field.SetValue(player, new Sprite { name = field.Name });
    }
}
