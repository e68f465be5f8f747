// The duel's scene as the Unity editor would hold it: the objects, their components and the values
// set in the inspector, with blank placeholder sprites and sounds. The start program and the tests
// build the match here and play it with the same typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class Scene
{
    public static WeaponScript thor, bulk;
    public static Dictionary<string, Rect> skill_buttons = new Dictionary<string, Rect>();

    // Settings, each name=value: difficulty (0 to 4), player (thor or bulk; the other hero is the
    // AI), thor and bulk (ranged or melee), thor_armor, thor_weapon, bulk_armor and bulk_weapon
    // (0 or 1), and seed for the AI's rolls.
    public static void Build(params string[] args)
    {
        Dictionary<string, string> settings = new Dictionary<string, string>
        {
            ["difficulty"] = "1", ["player"] = "thor", ["thor"] = "ranged", ["bulk"] = "ranged",
            ["thor_armor"] = "0", ["thor_weapon"] = "0", ["bulk_armor"] = "0", ["bulk_weapon"] = "0",
        };
        foreach (string arg in args)
        {
            string[] pair = arg.Split('=');
            settings[pair[0]] = pair[1];
        }
        Engine.Reset();
        skill_buttons.Clear();
        if (settings.ContainsKey("seed"))
        {
            Random.InitState(int.Parse(settings["seed"]));
        }

        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("GameMode").AddComponent<GameMode>().difficulty = int.Parse(settings["difficulty"]);
        GameObject sound = new GameObject("SoundManager");
        Placeholders(sound.AddComponent<SoundManager>(), "").audio_source = sound.AddComponent<AudioSource>();
        GameObject ground = new GameObject("Ground");
        ground.transform.position = new Vector3(0, -4.5f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(60, 2);

        GameObject weapon = Prefab("Weapon", new Vector2(0.5f, 0.5f));
        weapon.AddComponent<SpriteRenderer>();
        // The shadow's parts lie as ChangeShadowEquipment's GetChild paths read them.
        GameObject shadow = Prefab("Shadow", new Vector2(2, 3));
        Transform body = Chain(shadow.transform, "body"), legs = Chain(shadow.transform, "legs");
        Chain(body, "neck", "head");
        Chain(body, "arm_right", "lengan_right", "hand_right", "weapon_right");
        Chain(body, "arm_left", "lengan_left", "hand_left", "weapon_left");
        Chain(legs, "leg_right", "knee_right", "shoes_right");
        Chain(legs, "leg_left", "knee_left", "shoes_left");

        Transform equipment = new GameObject("EquipmentManager").transform;
        thor = Hero("Thor", -1, settings, weapon, shadow, equipment);
        bulk = Hero("Bulk", 1, settings, weapon, shadow, equipment);

        GameObject manager = new GameObject("GameManager");
        GameScript game = manager.AddComponent<GameScript>();
        game.heroes = new[] { thor, bulk };
        game.game_over_panel = UI("Game over", false);
        Part(game.game_over_panel.transform, "You win").SetActive(false);
        Part(game.game_over_panel.transform, "You lose").SetActive(false);
        manager.AddComponent<TutorialManager>().phases = new[] { UI("Tutorial: drag back and let go to throw", true), UI("Tutorial: tap when the enemy attacks to parry", false) };
        manager.AddComponent<DraggingManager>();
    }

    static WeaponScript Hero(string name, int side, Dictionary<string, string> settings, GameObject weapon, GameObject shadow, Transform equipment)
    {
        string key = name.ToLower();
        GameObject hero = new GameObject(name);
        hero.transform.position = new Vector3(side * 6, -1.5f);
        hero.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
        WeaponScript script = hero.AddComponent<WeaponScript>();
        script.aksi = hero.AddComponent<Animator>();
        script.isHuman = script.isTurn = settings["player"] == key;
        script.isRanged = settings[key] == "ranged";
        script.max_health = 100;
        script.character_attack = 25;
        script.character_defense = 10;
        script.power = 200;
        script.min_force = 0;
        script.max_force = 3;
        // Both heroes pull back to throw forward; the AI's forces are signed for that too.
        script.shoot_direction = new Vector2(-1, 0);
        // About when the player's weapon lands after the throw, for the AI's parry.
        script.human_weapon_time = settings[side < 0 ? "bulk" : "thor"] == "ranged" ? 1.5f : 1.3f;
        script.owner_throw = name[0];
        script.hand_weapon = weapon;
        script.shadow = shadow;

        script.weapon_spawn_point = Part(hero.transform, "spawn point");
        script.weapon_spawn_point.transform.position = new Vector3(side * 5.2f, -0.5f);
        script.weapon_spawn_point.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name + " thrown weapon" };
        script.earth_crack_particle = Particle(hero, "earth crack");
        script.health_bar = UI(name + " health bar", true);
        script.health_bar.AddComponent<Slider>().value = script.max_health;
        Part(script.health_bar.transform, "Background");
        Part(Part(script.health_bar.transform, "Fill Area").transform, "Fill").AddComponent<Image>();
        script.hero_pic = UI(name + " portrait", true);
        script.hero_pic.AddComponent<Image>();
        script.slider_power = UI(name + " power", true);
        script.slider_power.AddComponent<Slider>();
        script.slider_fill_area = Part(script.slider_power.transform, "Fill");
        script.slider_fill_area.AddComponent<Image>();

        PlayerEquipmentScript chosen = Part(equipment, name + " equipment").AddComponent<PlayerEquipmentScript>();
        chosen.equipment_armor = int.Parse(settings[key + "_armor"]);
        chosen.equipment_weapon = int.Parse(settings[key + "_weapon"]);
        script.equipment_hero_armor = new[] { Placeholders(new HeroEquipment(), name + " armor 0"), Placeholders(new HeroEquipment(), name + " armor 1") };
        script.equipment_hero_weapon = new[] { Placeholders(new HeroWeapon(), name + " weapon 0"), Placeholders(new HeroWeapon(), name + " weapon 1") };

        script.script_double_damage_skill = Skill<DoubleDamageSkill>(name, "double", script.isHuman);
        script.script_double_damage_skill.power_multiplier = 2;
        script.script_double_damage_skill.particle_double_damage_right = Particle(hero, "double damage right");
        script.script_double_damage_skill.particle_double_damage_left = Particle(hero, "double damage left");
        script.script_weapon_bigger_skill = Skill<WeaponBiggerSkill>(name, "bigger", script.isHuman);
        script.script_weapon_bigger_skill.power_multiplier = 1.5f;
        script.script_heal_skill = Skill<HealSkill>(name, "heal", script.isHuman);
        script.script_heal_skill.hero = script;
        script.script_heal_skill.heal_amount = 30;
        return script;
    }

    // Only the player's skills get buttons, along the bottom of the screen; a click on one calls
    // the skill's UseSkill, as the button's On Click list does in the editor.
    static T Skill<T>(string hero, string skill, bool human) where T : MonoBehaviour, new()
    {
        GameObject button = UI(hero + " " + skill + " skill", true);
        T script = button.AddComponent<T>();
        if (human)
        {
            skill_buttons[skill] = button.AddComponent<RectTransform>().rect = new Rect(20 + skill_buttons.Count * 120, 20, 100, 80);
            button.AddComponent<Button>().onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), script, "UseSkill"));
        }
        return script;
    }

    static GameObject UI(string name, bool active)
    {
        GameObject ui = new GameObject(name);
        ui.SetActive(active);
        return ui;
    }

    static GameObject Part(Transform parent, string name)
    {
        GameObject part = new GameObject(name);
        part.transform.parent = parent;
        return part;
    }

    static GameObject Particle(GameObject hero, string name)
    {
        GameObject particle = Part(hero.transform, name);
        particle.AddComponent<ParticleSystem>().startSize = 1.5f;
        particle.SetActive(false);
        return particle;
    }

    static Transform Chain(Transform parent, params string[] names)
    {
        foreach (string name in names)
        {
            GameObject part = Part(parent, name);
            part.AddComponent<SpriteRenderer>();
            parent = part.transform;
        }
        return parent;
    }

    // A prefab kept out of the scene: a weapon or shadow that flies and lands.
    static GameObject Prefab(string name, Vector2 size)
    {
        GameObject prefab = new GameObject(name);
        prefab.isPrefab = true;
        prefab.AddComponent<WeaponThrowed>();
        prefab.AddComponent<Rigidbody2D>().gravityScale = 0;
        prefab.AddComponent<BoxCollider2D>().size = size;
        return prefab;
    }

    // Gives each sprite or sound field of a set a blank placeholder named after it.
    static T Placeholders<T>(T set, string label)
    {
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(Sprite) || field.FieldType == typeof(AudioClip))
            {
                Object placeholder = (Object)Activator.CreateInstance(field.FieldType);
                placeholder.name = (label + " " + field.Name).Trim();
                field.SetValue(set, placeholder);
            }
        }
        return set;
    }

    // One typed command: press X Y, drag X Y or release (the mouse, in screen pixels from the
    // bottom left of a 1280 x 720 screen), wait SECONDS, or skill double|bigger|heal (a click on
    // the player's skill button).
    public static void Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "press":
            case "drag":
                Mouse(new Vector3(Number(words[1]), Number(words[2])), true);
                break;
            case "release":
                Mouse(Input.mousePosition, false);
                break;
            case "wait":
                Engine.Run(Number(words[1]));
                break;
            case "skill":
                Mouse(skill_buttons[words[1]].center, true);
                Mouse(Input.mousePosition, false);
                break;
            default:
                throw new FormatException(command);
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Mouse(Vector3 position, bool held)
    {
        Input.SetMouse(position, held);
        Engine.Frame();
    }
}
