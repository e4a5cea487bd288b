/*
 * Plays both games in one scripted run and prints a line after each step. Main registers the scene
 * builders before the first Scene.Load, because Load looks each scene up by name. It then
 * alternates host actions from Scenes (taps, holds, waits, contacts) with Show, which prints what
 * is currently active. The Application.quitting handler ends the whole process, so the run stops
 * as soon as the game raises quitting.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays one session the way a player would, printing what the player would see after each step.
public static class Program
{
    public static void Main()
    {
        Application.quitting += () =>
        {
            Console.WriteLine("The game quits.");
            // Environment.Exit ends the process at once, so nothing after the quitting point runs,
            // including the rest of Main.
            Environment.Exit(0);
        };
        Scenes.Register();
        Scene.Load("Menu");
        Console.WriteLine("Menu: buttons Cube Physics, Angry Gas, Exit");

        Click(menu => menu.CubePhysicsGo());
        Show("Cube Physics");
        Scenes.Tap(KeyCode.Space);
        Scenes.Wait(0.1f);
        Show("Space fires both drums");
        // GameObject.Find only sees active objects, so this picks the first active wave clone and
        // never the inactive prefab.
        Scenes.Touch(GameObject.Find("Wave(Clone)"), GameObject.Find("LadoCima"));
        Scenes.Wait(0.5f);
        Show("A wave hits the top of the cube");
        var cube = GameObject.Find("Cube");
        Scenes.Touch(cube, GameObject.FindGameObjectWithTag("MoedaOuro"));
        Scenes.Touch(cube, GameObject.FindGameObjectWithTag("MoedaPrata"));
        Show("The cube takes a gold and a silver coin");
        Scenes.Wait(60);
        Show("The clock runs out");
        Scenes.Tap(KeyCode.R);
        Show("R restarts");
        Scenes.Wait(3);
        Show("3 s later");
        Scenes.Tap(KeyCode.Escape);
        Console.WriteLine("Escape: back to the menu");

        Click(menu => menu.AngryGasGo());
        Show("Angry Gas");
        GameObject.Find("Slider").GetComponent<Slider>().value = 20;
        Scenes.Hold(KeyCode.Space, 2);
        Show("Slider at 20, Space held 2 s and let go");
        Scenes.Touch(GameObject.Find("Wave(Clone)"), GameObject.Find("Bola(Clone)"));
        Scenes.Wait(0.5f);
        Show("The wave hits the ball");
        Scenes.Wait(2);
        Show("The ball bursts");
        GameObject.Find("Cube").transform.position = new Vector3(8, -4, 0);
        // Step / Step rounds to exactly one frame, so the scripts see the cube's new height once
        // before the next snapshot.
        Scenes.Wait(Scenes.Step);
        Show("The cube falls below -3.5");
        Scenes.Wait(5);
        Show("5 s later");
        Scenes.Tap(KeyCode.Escape);
        Console.WriteLine("Escape: back to the menu");
        Click(menu => menu.ExitGame());
    }

    /// <summary>
    /// Calls one menu button, then runs two frames. If the button requested Application.LoadLevel,
    /// the first frame swaps the scene at its end, and the second frame runs Start and Update in
    /// the new scene.
    /// </summary>
    static void Click(Action<MenuScript> button)
    {
        button(GameObject.Find("Menu").GetComponent<MenuScript>());
        Scenes.Wait(2 * Scenes.Step);
    }

    /// <summary>
    /// Shows a Text as its quoted text, or omits it if the Text is disabled; the Text check wins
    /// over the other rules. Objects with a Rigidbody2D, or named Totem, show their position.
    /// Objects whose name starts with Mapa show by name.
    /// </summary>
    static void Show(string step)
    {
        var seen = Scene.Objects.Where(g => g.activeSelf).Select(g =>
            g.GetComponent<Text>() is Text text ? (text.enabled ? "\"" + text.text + "\"" : null)
            : g.GetComponent<Rigidbody2D>() != null || g.name == "Totem" ? g.name + " at " + g.transform.position
            : g.name.StartsWith("Mapa") ? g.name : null);
        // Counts active clones without a Rigidbody2D by name, for example "2 Wave(Clone)". Clones
        // with a body are already listed with their positions.
        var clones = Scene.Objects.Where(g => g.activeSelf && g.name.EndsWith("(Clone)") && g.GetComponent<Rigidbody2D>() == null).GroupBy(g => g.name);
        // With no active ball clone, ?. yields a null bool?, and null == false is false, so no
        // burst note is added.
        var burst = GameObject.Find("Bola(Clone)")?.GetComponent<SpriteRenderer>().enabled == false ? ", the ball burst" : "";
        Console.WriteLine(step + ": " + string.Join(", ", seen.Where(s => s != null).Concat(clones.Select(g => g.Count() + " " + g.Key))) + burst);
    }
}
