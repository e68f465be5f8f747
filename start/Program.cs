// The start program: it does the engine's part for the duel. It builds the scene from the settings
// on its command line, then takes typed commands, one a line, runs the frames they need and prints
// what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        // Invariant culture prints decimals with a point, e.g. health 72.5, on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Build(args);
        // This frame runs each active script's Start, so the first print shows the state Start set
        // up.
        Engine.Frame();
        Print();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            // An unknown word, an empty line, a missing argument, a bad number or an unknown skill
            // throws before any frame runs; the usage prints and Print is skipped, which keeps the
            // log.
            try
            {
                Scene.Do(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException)
            {
                Console.WriteLine("  commands: press X Y, drag X Y, release, wait SECONDS, skill double|bigger|heal");
                continue;
            }
            Print();
        }
    }

    /// <summary>
    /// Flushes the log first so each entry prints once, then prints the current state.
    /// </summary>
    static void Print()
    {
        foreach (string line in Engine.log)
        {
            Console.WriteLine("  " + line);
        }
        Engine.log.Clear();
        foreach (WeaponThrowed weapon in Object.FindObjectsOfType<WeaponThrowed>())
        {
            // A ranged weapon is its own sprite; a melee throw is a shadow, whose child path
            // 0,1,0,0,0 leads through body, arm_right, lengan_right and hand_right to
            // weapon_right.
            Transform held = weapon.type_ranged_weapon ? weapon.transform : weapon.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0);
            // The body's sprite names the armor set a shadow wears.
            string dress = weapon.type_ranged_weapon ? "" : " dressed in " + weapon.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name + ",";
            Console.WriteLine($"  {weapon.name} at {(Vector2)weapon.transform.position},{dress} {held.GetComponent<SpriteRenderer>().sprite.name} at scale {held.localScale.x}, damage {weapon.base_damage} x {weapon.power_multiplier}");
        }
        foreach (ParticleSystem particle in Object.FindObjectsOfType<ParticleSystem>())
        {
            Console.WriteLine($"  {particle.transform.parent.name}'s {particle.name} shows, size {particle.startSize}");
        }
        GameObject manager = GameObject.Find("GameManager");
        foreach (GameObject phase in manager.GetComponent<TutorialManager>().phases)
        {
            if (phase.activeSelf)
            {
                Console.WriteLine("  " + phase.name);
            }
        }
        foreach (WeaponScript hero in new[] { Scene.thor, Scene.bulk })
        {
            Slider bar = hero.health_bar.GetComponent<Slider>();
            // The 0.# format drops a zero tenth: 72.5 prints as 72.5, and 100.0 prints as 100.
            Console.WriteLine($"  {hero.name} ({(hero.isHuman ? "player" : "AI")}): health {hero.health:0.#}, bar {bar.value:0.0} of {bar.maxValue} {hero.hero_pic.GetComponent<Image>().color}{(hero.isTurn ? ", on turn" : "")}");
            // Checks activeSelf, so the power line depends only on the slider object's own switch.
            if (hero.slider_power.activeSelf)
            {
                Slider power = hero.slider_power.GetComponent<Slider>();
                Console.WriteLine($"  {hero.name}'s power {power.value:0.00} of {power.minValue} to {power.maxValue}, {hero.slider_fill_area.GetComponent<Image>().color}");
            }
        }
        GameObject panel = manager.GetComponent<GameScript>().game_over_panel;
        // Runs only while the panel is active and prints whichever of child 0 (You win) and child
        // 1 (You lose) GameOver switched on.
        for (int i = 0; panel.activeSelf && i < 2; i++)
        {
            if (panel.transform.GetChild(i).gameObject.activeSelf)
            {
                Console.WriteLine("  Game over: " + panel.transform.GetChild(i).name);
            }
        }
    }
}
