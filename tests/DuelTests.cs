/*
 * Plays whole duels between Thor and Bulk through the static Scene and Engine. Each test rebuilds
 * the scene with Scene.Build options, feeds typed input through Scene.Do, and moves time on with
 * Engine.Frame or Engine.Run. It then checks object state and the lines collected in Engine.log.
 * Timed events are bracketed by two Run calls, one just short of the event and one just past it,
 * with an empty push list in between. Helpers read the log by whole line, wait frame by frame for
 * a line, and parse the force vectors of logged pushes.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the start program's scene and plays it with its typed commands.
public class DuelTests
{
    // A pull of 2.79 world units back and down from Thor's side: it lands on Bulk.
    static readonly string[] Throw = { "press 640 360", "drag 487 230", "release" };

    /// <summary>
    /// Hands the commands to Scene.Do one at a time, in the order given, so a press, its drags and
    /// its release reach the scene in sequence.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Scene.Do(command);
        }
    }

    /// <summary>
    /// Compares whole log lines, so "Thor: isThrow" does not match a longer line that merely
    /// contains it.
    /// </summary>
    static bool Logged(string line) => Engine.log.Contains(line);

    static void Until(string line)
    {
        // Stops as soon as the line appears; after 600 frames without it, the assert fails and
        // reports the missing line as its message.
        for (int frame = 0; frame < 600 && !Logged(line); frame++)
        {
            Engine.Frame();
        }
        Assert.True(Logged(line), line);
    }

    /// <summary>
    /// Takes the text after the last '(' so the one in "(Clone)" is skipped: "Weapon(Clone) pushed
    /// by (480.00, 360.00)" gives [480, 360]. Parsing is culture-invariant, to match the
    /// two-decimal vector format.
    /// </summary>
    static float[][] Pushes() => Engine.log.Where(l => l.Contains(" pushed by (")).Select(l =>
        l.Substring(l.LastIndexOf('(') + 1).TrimEnd(')').Split(", ").Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray()).ToArray();

    /// <summary>
    /// Colours are compared as formatted strings, so values that agree to three decimals count as
    /// equal.
    /// </summary>
    static string Colour(GameObject ui) => ui.GetComponent<Image>().color.ToString();

    [Fact]
    public void MatchStartsWithFullHealthAndAHiddenPowerSlider()
    {
        Scene.Build("bulk=melee");
        Engine.Frame();
        Slider power = Scene.thor.slider_power.GetComponent<Slider>();
        Assert.Equal(100, Scene.thor.health);
        Assert.Equal(100, Scene.thor.health_bar.GetComponent<Slider>().maxValue);
        // The power slider spans 0 to 3 and stays hidden until a pull begins.
        Assert.Equal((0f, 3f), (power.minValue, power.maxValue));
        Assert.False(Scene.thor.slider_power.activeSelf);
        Assert.Same(Scene.thor.weapon_spawn_point.GetComponent<SpriteRenderer>().sprite, Scene.thor.senjata_lempar);
        Assert.Null(Scene.bulk.senjata_lempar);
    }

    [Fact]
    public void PlayerThrowIsClampedTakesTheActiveSkillsAndHandsOverTheParryTurn()
    {
        Scene.Build();
        // A 108-pixel pull colours the power fill yellow, and a 216-pixel pull turns it green.
        Do("skill double", "skill bigger", "press 640 360", "drag 532 360");
        Assert.True(Scene.thor.slider_power.activeSelf);
        Assert.Equal(Color.yellow.ToString(), Colour(Scene.thor.slider_fill_area));
        Do("drag 424 360");
        Assert.Equal(Color.green.ToString(), Colour(Scene.thor.slider_fill_area));
        // The last drag is (-288, -216) pixels from the press, and the logged push (480, 360)
        // points the opposite way in the same 4:3 ratio.
        Do("drag 352 144", "release");
        Assert.True(Logged("Thor: isThrow"));
        Assert.True(GameObject.Find("GameManager").GetComponent<TutorialManager>().phases[1].activeSelf);
        // The push comes between 0.73 and 0.77 seconds after release. Double damage gives
        // multiplier 2 and bigger gives scale 1.5, and both skills are off after the throw.
        Engine.Run(0.73f);
        Assert.Empty(Pushes());
        Engine.Run(0.04f);
        Assert.True(Logged("Weapon(Clone) pushed by (480.00, 360.00)") && Logged("sound throw_weapon"));
        WeaponThrowed weapon = Object.FindObjectsOfType<WeaponThrowed>().Single();
        Assert.Equal((2f, 1.5f, 25f), (weapon.power_multiplier, weapon.transform.localScale.x, weapon.base_damage));
        Assert.False(Scene.thor.script_double_damage_skill.is_on_effect || Scene.thor.script_weapon_bigger_skill.is_on_effect);
    }

    [Fact]
    public void PlayerLeapsAsAShadowInTheChosenEquipment()
    {
        Scene.Build("thor=melee", "thor_armor=1", "thor_weapon=1");
        Do("skill bigger");
        Do(Throw);
        // A melee leap comes sooner, between 0.69 and 0.73 seconds. It sends a Shadow dressed in
        // armor and weapon index 1, with the held weapon at the bigger scale of 1.5.
        Engine.Run(0.69f);
        Assert.Empty(Pushes());
        Engine.Run(0.04f);
        Assert.True(Logged("sound jump_effect") && Logged("Shadow(Clone) pushed by (425.00, 361.11)"));
        Assert.True(Scene.thor.earth_crack_particle.activeSelf);
        Transform shadow = Object.FindObjectsOfType<WeaponThrowed>().Single().transform;
        Transform held = shadow.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0);
        Assert.Same(Scene.thor.equipment_hero_armor[1].body, shadow.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Assert.Same(Scene.thor.equipment_hero_weapon[1].weapon_right, held.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(1.5f, held.localScale.x);
    }

    [Fact]
    public void PullUnderTheThresholdIsATapAndAPressOnASkillButtonDoesNotAim()
    {
        Scene.Build();
        DraggingManager dragging = GameObject.Find("GameManager").GetComponent<DraggingManager>();
        dragging.isDragging = true;
        // A 21-pixel pull only taps and clears isDragging, while the 22-pixel pull below throws,
        // so the tap threshold lies between the two.
        Do("press 640 360", "drag 619 360", "release");
        Assert.True(Logged("Thor: isKepencet"));
        Assert.False(Logged("Thor: isThrow") || Scene.thor.isDone || dragging.isDragging);
        Engine.log.Clear();
        // Pressing a skill button logs nothing, so it is not read as the start of a pull.
        Do("skill double");
        Assert.Empty(Engine.log);
        Do("press 640 360", "drag 618 360", "release");
        Assert.True(Logged("Thor: isThrow"));
    }

    [Fact]
    public void SkillButtonUsesItsSkillOnceAndHealStopsAtMaxHealth()
    {
        Scene.Build();
        Engine.Frame();
        Scene.thor.health = 90;
        // Healing from 90 stops at the maximum of 100. The second heal at 50 changes nothing
        // because the skill is spent.
        Do("skill heal");
        Assert.Equal(100, Scene.thor.health);
        Scene.thor.health = 50;
        Do("skill heal");
        Assert.Equal(50, Scene.thor.health);
        Do("skill double");
        Assert.True(Scene.thor.script_double_damage_skill.is_on_effect && Scene.thor.script_double_damage_skill.particle_double_damage_right.activeSelf);
    }

    [Fact]
    public void PlayerParriesTheAiAttackAndAPressHeldIntoTheTurnCannotThrow()
    {
        Scene.Build("seed=1");
        Do(Throw);
        Until("Bulk: isThrow");
        Assert.False(Scene.thor.isParry);
        Do("press 640 360");
        Assert.True(Logged("Thor: isParry") && Scene.thor.isOnParryAction);
        // The parry action ends within 0.41 seconds.
        Engine.Run(0.41f);
        Assert.False(Scene.thor.isOnParryAction);
        Do("wait 4");
        Assert.True(Scene.thor.isTurn);
        Engine.log.Clear();
        // These drags continue the press that made the parry, and even on Thor's own turn they do
        // not throw.
        Do("drag 487 230", "release");
        Assert.False(Logged("Thor: isThrow"));
    }

    [Fact]
    public void AiThrowsAfterItsDelayWithABandForce()
    {
        Scene.Build("player=bulk", "difficulty=4", "seed=3");
        Do("press 640 360", "drag 793 230", "release");
        Until("Thor: isThrow");
        Assert.True(Logged("Thor: isPull") && Logged("Thor: isAim"));
        Engine.log.Clear();
        // With Bulk as the player, Thor's AI throws 1.28 to 1.32 seconds after its isThrow line,
        // with an x force from 345 to 429 at difficulty 4.
        Engine.Run(1.28f);
        Assert.Empty(Pushes());
        Engine.Run(0.04f);
        Assert.InRange(Pushes().Single()[0], 345, 429);
        Assert.True(Logged("sound throw_weapon"));
    }

    [Fact]
    public void AiForcesKeepToTheDifficultysBandsAndEachSkillIsUsedOnce()
    {
        Scene.Build("player=bulk", "difficulty=4", "seed=2");
        Engine.Frame();
        Scene.thor.health = 40;
        // Across sixty AI throws at difficulty 4, every force stays in the band, double damage and
        // bigger are each used exactly once, and one heal raises health from 40 to 70.
        for (int i = 0; i < 60; i++)
        {
            Scene.thor.CreateThrowWeaponAI();
        }
        Assert.All(Pushes(), push => Assert.InRange(push[0], 345, 429));
        Assert.Single(Object.FindObjectsOfType<WeaponThrowed>(), weapon => weapon.power_multiplier == 2);
        Assert.Single(Object.FindObjectsOfType<WeaponThrowed>(), weapon => weapon.transform.localScale.x == 1.5f);
        Assert.Equal(70, Scene.thor.health);
        Assert.Equal(2.75f, Scene.thor.script_double_damage_skill.particle_double_damage_right.GetComponent<ParticleSystem>().startSize);

        Scene.Build("player=bulk", "difficulty=0", "seed=7");
        Engine.Frame();
        // At difficulty 0 some force falls outside that band, and health that is already full
        // stays at 100.
        for (int i = 0; i < 60; i++)
        {
            Scene.thor.CreateThrowWeaponAI();
        }
        Assert.Contains(Pushes(), push => push[0] < 345 || push[0] >= 430);
        Assert.Equal(100, Scene.thor.health);
    }

    [Fact]
    public void AiLeapsAsADressedShadowAfterItsDelay()
    {
        Scene.Build("bulk=melee", "seed=33");
        Do(Throw);
        Until("Bulk: isThrow");
        Engine.log.Clear();
        // Bulk's melee leap lands 0.93 to 0.97 seconds after its isThrow line, with a negative x
        // force between -469 and -280.
        Engine.Run(0.93f);
        Assert.Empty(Pushes());
        Engine.Run(0.04f);
        Assert.True(Logged("sound jump_effect"));
        Assert.InRange(Pushes().Single()[0], -469, -280);
        Transform shadow = Object.FindObjectsOfType<WeaponThrowed>().Single().transform;
        Assert.Same(Scene.bulk.equipment_hero_armor[0].body, shadow.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(1.5f, shadow.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(0).localScale.x);
    }

    [Fact]
    public void AiParriesOnceAtTheHumanWeaponTime()
    {
        Scene.Build("difficulty=4");
        Do(Throw);
        // Bulk parries between 1.98 and 2.20 seconds after Thor's throw, and the log holds exactly
        // one isParry line.
        Engine.Run(1.98f);
        Assert.False(Logged("Bulk: isParry"));
        Engine.Run(0.22f);
        Assert.Single(Engine.log, "Bulk: isParry");
    }

    [Fact]
    public void AHitHurtsAndPassesTheTurnAndAMissPassesItUnharmed()
    {
        Scene.Build("seed=2");
        Do(Throw);
        Do("wait 2.5");
        // Bulk loses 21.5 of the 25 damage, the same 3.5 cut that turns 20 into 16.5 in the
        // defence test. The weapon is then removed and the turn passes to Bulk.
        Assert.Equal(78.5f, Scene.bulk.health);
        Assert.True(Logged("sound bulk_get_hit") && Logged("Bulk: isHurt"));
        Assert.True(Scene.bulk.isTurn && !Scene.thor.isTurn);
        Assert.Empty(Object.FindObjectsOfType<WeaponThrowed>());

        Scene.Build();
        // A pull of about 28 pixels up and to the left misses, so Bulk takes the turn at full
        // health.
        Do("press 640 360", "drag 620 340", "release", "wait 2");
        Assert.Equal(100, Scene.bulk.health);
        Assert.True(Scene.bulk.isTurn);
    }

    [Fact]
    public void TheLastHitEndsTheMatchWithTheResult()
    {
        Scene.Build("seed=2");
        Engine.Frame();
        Scene.bulk.health = 5;
        Do(Throw);
        Do("wait 2.5");
        // Health stops at 0 instead of going negative, the win banner appears, and Bulk gets no
        // turn.
        Assert.Equal(0, Scene.bulk.health);
        Assert.True(Logged("Bulk: isDead") && Logged("sound bulk_die"));
        Assert.True(GameObject.Find("You win") != null && GameObject.Find("You lose") == null);
        Assert.False(Scene.bulk.isTurn);
    }

    [Fact]
    public void DamageLessDefenseHasAFloorAParryCutAndCanKillTheParryingPlayer()
    {
        Scene.Build();
        Engine.Frame();
        // A hit of 20 less a defence of 3.5 costs 16.5 (100 to 83.5). A hit of 2 would go
        // negative, so the floor costs 1 (83.5 to 82.5). While parrying, 20 costs 11, two thirds
        // of 16.5 (82.5 to 71.5).
        Scene.bulk.RecieveDamage(20);
        Assert.Equal(83.5f, Scene.bulk.health);
        Scene.bulk.RecieveDamage(2);
        Assert.Equal(82.5f, Scene.bulk.health);
        Scene.bulk.SetParryActionTrue();
        Scene.bulk.RecieveDamage(20);
        Assert.Equal(71.5f, Scene.bulk.health, 3);
        Assert.True(Logged("sound parry_weapon"));
        Scene.thor.SetParryActionTrue();
        // A hit of 200 against a parrying Thor still kills him, and health stops at 0.
        Scene.thor.RecieveDamage(200);
        Assert.Equal(0, Scene.thor.health);
        Assert.True(Logged("Thor: isDead") && Logged("sound thor_die") && GameObject.Find("You lose") != null);
    }

    [Fact]
    public void HealthBarEasesEachFixedStepAndShiftsFromRedToGreen()
    {
        Scene.Build();
        Engine.Frame();
        Scene.thor.health = 50;
        Engine.Frame();
        // One frame after health drops to 50 the bar has only reached 98. The colours already
        // match health 50, halfway between red and green at (0.5, 0.5, 0).
        Assert.Equal(98, Scene.thor.health_bar.GetComponent<Slider>().value, 3);
        Assert.Equal(new Color(0.5f, 0.5f, 0).ToString(), Colour(Scene.thor.hero_pic));
        Assert.Equal(new Color(0.5f, 0.5f, 0).ToString(), Colour(Scene.thor.health_bar.transform.GetChild(1).GetChild(0).gameObject));
    }
}
