/*
 * Runs one fighter in a turn-based throwing duel, either steered by the mouse or played by the
 * computer. On its turn the human presses, drags and releases; the drag becomes the push on a
 * spawned projectile (ranged) or on a shadow copy of the hero (melee), while the AI picks a push
 * from random tiers weighted by difficulty. Off turn, a click (human) or a random timer (AI) opens
 * a 0.4 s parry window, which RecieveDamage checks to cut incoming damage. Skill components are
 * read or used as each throw is built. After each throw the GameManager's GameScript is told to
 * start the parry turn, and the health bar is eased toward health every physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Within this class isTurn is only read, while isDone and isParry are only ever set to true after
/// Start. That is what limits each turn to one throw and one parry scheduling.
/// </summary>
public class WeaponScript : MonoBehaviour
{
    /// <summary>
    /// health is lowered only by RecieveDamage, which clamps it at 0; max_health sets the starting
    /// value, the slider maximum and the scale for the health colors.
    /// </summary>
    public float health, max_health;
    public bool isTurn, isHuman;
    /// <summary>
    /// True only while a press that began off the UI is being dragged; the hold and release
    /// branches check it, so a press that started over a UI element never fires a throw.
    /// </summary>
    bool isAiming;
    /// <summary>
    /// Set while the button stays down after a parry click or during the opponent's turn, and
    /// cleared on release, so a held click cannot turn into aiming when this fighter's turn begins.
    /// </summary>
    public bool isHoldedDuringParry, isHoldedDuringTurn;
    /// <summary>
    /// Scales the human throw: the push is the clamped drag vector × power × shoot_direction.x, so
    /// the sign of shoot_direction.x also decides the throw's side.
    /// </summary>
    public float power;
    public Vector2 shoot_direction;

    public Animator aksi;

    public GameObject weapon_spawn_point, hand_weapon; //panah, bendera, bola, katana
    public Sprite senjata_lempar; //sprite dari panah

    //variable untuk menghitung power dari lempar
    Vector2 posisi_tekan, posisi_terakir_tekan;
    /// <summary>
    /// World-space distance between posisi_tekan and posisi_terakir_tekan. It is updated while
    /// dragging and clamped to max_force only when the throw or shadow is built.
    /// </summary>
    float jarak_tarik;

    /// <summary>
    /// Read only by the AI parry timer: the AI parries around this many seconds after the human's
    /// turn ends, and a value of 0 makes it fall back to a random 0.5–1.5 s.
    /// </summary>
    public float human_weapon_time;
    /// <summary>
    /// Becomes true once the drag reaches 0.3 world units. This also ensures the drag vector is
    /// non-zero before it is normalized.
    /// </summary>
    bool boleh_tembak;
    /// <summary>
    /// isOnParryAction marks the 0.4 s window in which hits are reduced; isParry only stops a
    /// second parry from being started.
    /// </summary>
    public bool isDone, isOnParryAction, isParry;

    public bool isRanged;
    public GameObject shadow;
    public float character_defense, character_attack;
    public HeroEquipment[] equipment_hero_armor;
    public HeroWeapon[] equipment_hero_weapon;

    public GameObject
        earth_crack_particle,
        health_bar,
        hero_pic,
        slider_power,
        slider_fill_area;

    /// <summary>
    /// Bounds for the power slider; max_force also caps jarak_tarik and sets the color midpoint in
    /// SliderPowerColorChange.
    /// </summary>
    public float max_force, min_force;
    public Vector2 JEDI_FORCE;

    public DoubleDamageSkill script_double_damage_skill;
    public WeaponBiggerSkill script_weapon_bigger_skill;
    public HealSkill script_heal_skill;

    /// <summary>
    /// Copied onto each spawned WeaponThrowed as its owner.
    /// </summary>
    public char owner_throw;

    /// <summary>
    /// Puts health at full and sizes both sliders. isParry starts true, so no parry can begin until
    /// it is cleared. A ranged fighter takes its throw sprite from weapon_spawn_point, so the
    /// sprite set in the inspector is replaced.
    /// </summary>
    void Start()
    {
        health = max_health;
        health_bar.GetComponent<Slider>().maxValue = max_health;
        isDone = false;
        isAiming = false;
        isParry = true;

        // The value is set before minValue and maxValue; Unity's Slider clamps its value into the
        // range, so once the range is set the value stays at min_force.
        slider_power.GetComponent<Slider>().value = min_force;
        slider_power.GetComponent<Slider>().maxValue = max_force;
        slider_power.GetComponent<Slider>().minValue = min_force;
        slider_power.SetActive(false);

        if(isRanged){
            senjata_lempar = weapon_spawn_point.GetComponent<SpriteRenderer>().sprite;
        }

    }

    /// <summary>
    /// Each frame, the human path handles press, drag and release while it is this fighter's turn,
    /// or parry clicks while it is not. The AI path throws once per turn and schedules one parry
    /// per opposing turn. Both depend on isDone and isParry staying true until they are reset.
    /// </summary>
    void Update()
    {
        if (isHuman)
        {
            // Aiming needs this fighter's turn, no throw yet this turn, and no button held over
            // from a parry or from the opponent's turn.
            if (isTurn && !isDone && !isHoldedDuringParry && !isHoldedDuringTurn)
            {
                // WEAPON HUMAN

                // when mouse button pressed
                if (Input.GetMouseButtonDown(0))
                {
                    // Presses over UI elements, such as skill buttons, cancel aiming instead of
                    // starting a drag.
                    if (!EventSystem.current.IsPointerOverGameObject()){
                        posisi_tekan = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        aksi.SetTrigger("isPull");
                        aksi.SetTrigger("isAim");


                        isAiming = true;
                    } else {
                        isAiming = false;
                    }
                    
                }
                // when holded
                else if (Input.GetMouseButton(0) && isAiming)
                {
                    // The end point is sampled every frame while held, so the throw uses wherever
                    // the pointer was on the last held frame.
                    posisi_terakir_tekan = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    jarak_tarik = Vector2.Distance(posisi_tekan, posisi_terakir_tekan);
                    slider_power.SetActive(true);
                    // The slider shows the raw, unclamped drag distance; the Slider itself keeps
                    // the shown value within min_force–max_force.
                    SliderPowerColorChange(jarak_tarik);
                    if (jarak_tarik >= 0.3f)
                    {
                        boleh_tembak = true;
                    }
                    else
                    {
                        boleh_tembak = false;
                    }
                    
                }
                // when mouse button is press up
                else if (Input.GetMouseButtonUp(0))
                {
                    // Release acts only if this press started a valid aim; a drag shorter than 0.3
                    // units plays the isKepencet animation and spends nothing.
                    if (isAiming){
                        if (boleh_tembak)
                        {
                            aksi.SetTrigger("isThrow");
                            // Moves the TutorialManager to phase 1 on every valid throw, not only
                            // in tutorials.
                            GameObject.Find("GameManager").GetComponent<TutorialManager>().ChangePhase(1);
                            isDone = true;
                            boleh_tembak = false;

                            if (isRanged) {
                                // The projectile appears 0.75 s later to match the throw
                                // animation. CreateThrowWeapon still reads the stored press points
                                // then, which are safe because isDone blocks any new aiming.
                                Invoke("CreateThrowWeapon", 0.75f);
                            } else {
                                CreatePlayerShadow();
                            }

                            // The parry turn is requested straight away, even though a ranged
                            // projectile is spawned later and a melee shadow only starts moving
                            // after its own delay.
                            GameObject.Find("GameManager").GetComponent<GameScript>().SetParryTurn();
                        }
                        else
                        {
                            aksi.SetTrigger("isKepencet");
                        }
                        slider_power.SetActive(false);
                    }
                    // Drag state is cleared on every release during this fighter's turn, whether
                    // or not a throw happened.
                    GameObject.Find("GameManager").GetComponent<DraggingManager>().isDragging = false;
                }
            }
            else if(!isTurn && !isParry && (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject()))
            {
                // A human parry is a click off the UI during the opponent's turn. It opens a 0.4 s
                // isOnParryAction window, and setting isParry means further clicks start no more
                // parries while it stays true.
                aksi.SetTrigger("isParry");
                isParry = true;
                isOnParryAction = true;
                Invoke("SetParryActionFalse", 0.4f);

                isHoldedDuringParry = true;
            }

            // Any off-UI hold during the opponent's turn marks the button as held over, so it must
            // be released before aiming can start once the turn switches.
            if(Input.GetMouseButton(0) && !isTurn && !EventSystem.current.IsPointerOverGameObject()){
                isHoldedDuringTurn = true;
            }

            if(Input.GetMouseButtonUp(0)){
                isHoldedDuringParry = false;
                isHoldedDuringTurn = false;
            }

        }
        else
        {
            // WEAPON AI
            if (!isDone && isTurn)
            {

                // The AI plays pull, aim and throw in one frame and relies on the Animator to run
                // them in sequence.
                aksi.SetTrigger("isPull");
                aksi.SetTrigger("isAim");
                aksi.SetTrigger("isThrow");

                if (isRanged) {

                    // The projectile waits for the throw animation: 1.3 s for the transform named
                    // Thor, 1.5 s for any other.
                    if (transform.name == "Thor") {
                        Invoke("CreateThrowWeaponAI", 1.3f);
                    } else {
                        Invoke("CreateThrowWeaponAI", 1.5f);
                    }
                    
                    
                } else {
                    CreatePlayerShadowAI();
                }

                GameObject.Find("GameManager").GetComponent<GameScript>().SetParryTurn();

                // Setting isDone after scheduling keeps the throw from repeating on later frames
                // of the same turn.
                isDone = true;
            }
            else if(!isTurn && !isParry)
            {
                //human attack
                isParry = true;

                // The spread is 4/(2+difficulty) in integer division, so it narrows as difficulty
                // rises: 2 s at difficulty 0, 1 s at difficulty 1 or 2, and 0 from difficulty 3
                // up, which makes the AI parry at human_weapon_time exactly.
                float parry_delay = Random.Range(human_weapon_time - (4/(2+GameMode.Instance.difficulty)), human_weapon_time + (4/(2+GameMode.Instance.difficulty)));
                if(human_weapon_time == 0){
                    parry_delay = Random.Range(0.5f, 1.5f);              
                }
                // The parry fires parry_delay plus a further 0.5–0.68 s. For example, with
                // human_weapon_time 1.2 at difficulty 1, parry_delay falls in 0.2–2.2, so the parry comes
                // 0.7–2.88 s after the human's turn ends.
                Invoke("SetParryActionTrue", parry_delay + Random.Range(0.5f, 0.68f));
            }
        }

        

    }

    /// <summary>
    /// Opens the parry window by playing the parry animation, and schedules its own closing 0.4 s
    /// later.
    /// </summary>
    public void SetParryActionTrue()
    {
        isOnParryAction = true;
        aksi.SetTrigger("isParry");
        Invoke("SetParryActionFalse", 0.4f);
    }

    public void SetParryActionFalse()
    {
        isOnParryAction = false;
    }

    /// <summary>
    /// Builds the human's ranged projectile. The drag vector is rescaled to the clamped length: a
    /// max_force of 3 and a drag of (3,4), length 5, give jarak_tarik 3 and arah (1.8, 2.4). With
    /// power 100 and shoot_direction.x of 1, the push is (180, 240).
    /// </summary>
    public void CreateThrowWeapon()
    {
        if (jarak_tarik >= max_force) {
            jarak_tarik = max_force;
        }
        //hitung arah
        Vector2 arah = posisi_terakir_tekan - posisi_tekan;
        arah.Normalize();
        arah *= jarak_tarik;
       
        // create weapon
        GameObject createWeapon = Instantiate(hand_weapon);
        createWeapon.GetComponent<SpriteRenderer>().sprite = senjata_lempar;

        // A double-damage effect that is active is consumed by this throw and passed on as the
        // projectile's power_multiplier; otherwise the multiplier is reset to 1.
        if (script_double_damage_skill.is_on_effect)
        {
            
            createWeapon.GetComponent<WeaponThrowed>().power_multiplier = script_double_damage_skill.power_multiplier;
            script_double_damage_skill.isDoneEffect();
        } else
        {
            createWeapon.GetComponent<WeaponThrowed>().power_multiplier = 1;
            
        }

        // The size skill multiplies the projectile's current scale on x and y, and is consumed
        // with that throw.
        if (script_weapon_bigger_skill.is_on_effect) {
            createWeapon.transform.localScale = new Vector2(script_weapon_bigger_skill.power_multiplier * createWeapon.transform.localScale.x, 
                    script_weapon_bigger_skill.power_multiplier * createWeapon.transform.localScale.y);

            script_weapon_bigger_skill.isDoneEffect();
        }
        

        WeaponThrowed script  = createWeapon.GetComponent<WeaponThrowed>();

        script.base_damage = character_attack;
        script.owner = owner_throw;
        script.weapon_creator = this.gameObject;
        script.type_ranged_weapon = isRanged;

        createWeapon.transform.position = weapon_spawn_point.transform.position;
        // Position and push are set before gravity is turned on, so the launch starts from
        // weapon_spawn_point with the full impulse.
        createWeapon.GetComponent<Rigidbody2D>().AddForce(arah * power * shoot_direction.x);
        SoundManager.Instance.PlayThrowWeapon();
        createWeapon.GetComponent<Rigidbody2D>().gravityScale = 1;
    }

    /// <summary>
    /// Builds the AI projectile. One roll from 0 to 99 picks a force tier whose thresholds each
    /// rise by 10 per difficulty level. At difficulty 1, rolls 0–19 take the first tier, 20–39 the
    /// second, 40–69 the third and 70–99 a wide random spread. From difficulty 4 up the spread
    /// branch is never taken. The integer Random.Range offsets exclude their upper bound, so ±5
    /// means −5 to 4.
    /// </summary>
    public void CreateThrowWeaponAI()
    {
        // create weapon
        GameObject createWeapon = Instantiate(hand_weapon);
        createWeapon.GetComponent<SpriteRenderer>().sprite = senjata_lempar;
        int tmp_diff = GameMode.Instance.difficulty;
        Vector2 force;
        int force_roll = Random.Range(0,100);

        // The transform named Thor throws with positive x forces, every other fighter with
        // negative x, and the force here is applied without shoot_direction.
        if (transform.name == "Thor") {
            if(force_roll < 10 + tmp_diff * 10) {
                force = new Vector2(425 + Random.Range(-5, 5), 360 + Random.Range(-5, 5));
            } else if (force_roll < 30 + tmp_diff * 10) {
                force = new Vector2(400 + Random.Range(-5, 5), 360 + Random.Range(-10, 10));
            } else if (force_roll < 60 + tmp_diff * 10) {
                force = new Vector2(350 + Random.Range(-5, 5), 320 + Random.Range(-5, 5));
            } else {
                int spread_roll = Random.Range(0,100);
                if (spread_roll < 50)
                {
                    force = new Vector2(300 + Random.Range(-20, 20), 300 + Random.Range(-20, 20));
                }
                else
                { 
                      force = new Vector2(450 + Random.Range(-20, 20), 450 + Random.Range(-20, 20));
                }
            }
        } else {
            if(force_roll < 10 + tmp_diff * 10) {
                force = new Vector2(-425 + Random.Range(-5, 5), 360 + Random.Range(-5, 5));
            } else if (force_roll < 30 + tmp_diff * 10){
                force = new Vector2(-350 + Random.Range(-5, 5), 350 + Random.Range(-5, 5));
            } else if (force_roll < 60 + tmp_diff * 10){
                force = new Vector2(-300 + Random.Range(-10, 10), 350 + Random.Range(-5, 5));
            } else
            {
                 int spread_roll = Random.Range(0,100);
                if (spread_roll < 50)
                {
                    force = new Vector2(-290 + Random.Range(-20, 20), 290 + Random.Range(-20, 20));
                }
                else
                { 
                    force = new Vector2(-450 + Random.Range(-20, 20), 450 + Random.Range(-20, 20));
                }
            } 
        }

        // The heal is considered only below max_health divided by 1.8–2.2, about 45–56 % health,
        // and only if not yet used. It then fires when the roll 0–99 is at most 10 + 2×difficulty:
        // 13 of 100 rolls at difficulty 1.
        if (health < max_health / (Random.Range(1.8f, 2.2f)) && !script_heal_skill.is_used){

            if(10 + tmp_diff * 2 >= Random.Range(0,100))
                script_heal_skill.UseSkill();
        } 

        // Double damage triggers on a roll below 10 + 1.5×difficulty, so 12 % at difficulty 1.
        // CheckParticleEffect runs after UseSkill so the particle size reflects whether both
        // skills are now active.
        if (Random.Range(0, 100) < 10 + tmp_diff * 1.5f && !script_double_damage_skill.is_used)
        {
            createWeapon.GetComponent<WeaponThrowed>().power_multiplier = script_double_damage_skill.power_multiplier;
            script_double_damage_skill.UseSkill();
            CheckParticleEffect();
        }
        else
        {
            createWeapon.GetComponent<WeaponThrowed>().power_multiplier = 1;
        }

        // The size skill triggers on a roll below 15 + 1.5×difficulty, 17 % at difficulty 1; it is
        // used and consumed within this single throw.
        if (Random.Range(0, 100) < 15 + tmp_diff * 1.5f && !script_weapon_bigger_skill.is_used)
        {
            script_weapon_bigger_skill.UseSkill();
            CheckParticleEffect();
            createWeapon.transform.localScale = new Vector2(script_weapon_bigger_skill.power_multiplier * createWeapon.transform.localScale.x, 
                    script_weapon_bigger_skill.power_multiplier * createWeapon.transform.localScale.y);
            script_weapon_bigger_skill.isDoneEffect();
        } 

        WeaponThrowed script = createWeapon.GetComponent<WeaponThrowed>();

        script.base_damage = character_attack;
        script.owner = owner_throw;
        script.weapon_creator = this.gameObject;
        script.type_ranged_weapon = isRanged;
        
        

        createWeapon.transform.position = weapon_spawn_point.transform.position;

        createWeapon.GetComponent<Rigidbody2D>().AddForce(force);
        SoundManager.Instance.PlayThrowWeapon();
        createWeapon.GetComponent<Rigidbody2D>().gravityScale = 1;
    }


    /// <summary>
    /// Melee counterpart of CreateThrowWeapon. The drag is clamped and scaled the same way, but a
    /// dressed shadow copy of the hero is spawned and launched instead of a projectile.
    /// DelayAddedForce hides it until the jump moment.
    /// </summary>
    public void CreatePlayerShadow()
    {

        if (jarak_tarik >= max_force) {
                jarak_tarik = max_force;
            }

            //hitung arah
            Vector2 arah = posisi_terakir_tekan - posisi_tekan;
            arah.Normalize();
            arah *= jarak_tarik;

            GameObject hero_shadow = Instantiate(shadow);
            hero_shadow.transform.position = transform.position;
            ChangeShadowEquipment(hero_shadow);

            WeaponThrowed script  = hero_shadow.GetComponent<WeaponThrowed>();

            script.base_damage = character_attack;
            script.owner = owner_throw;
            script.weapon_creator = this.gameObject;
            script.type_ranged_weapon = isRanged;

            if (script_double_damage_skill.is_on_effect)
            {
                
                script.power_multiplier = script_double_damage_skill.power_multiplier;
                script_double_damage_skill.isDoneEffect();
            } else
            {
                script.power_multiplier = 1;
                
            }

            if (script_weapon_bigger_skill.is_on_effect)
            {
                // The size skill scales the two weapon sprites in the shadow's right and left arm
                // chains, the same children that ChangeShadowEquipment fills with weapon_right and
                // weapon_left.
                hero_shadow.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).localScale = new Vector2(script_weapon_bigger_skill.power_multiplier * hero_shadow.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).localScale.x,
                        script_weapon_bigger_skill.power_multiplier * hero_shadow.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).localScale.y);

                hero_shadow.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(0).localScale = new Vector2(script_weapon_bigger_skill.power_multiplier * hero_shadow.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(0).localScale.x,
                        script_weapon_bigger_skill.power_multiplier * hero_shadow.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(0).localScale.y);

                script_weapon_bigger_skill.isDoneEffect();

            } 

            // The launch waits 0.71 s for the transform named Thor and 0.725 s for any other, to
            // line up with each hero's attack animation.
            if (transform.name == "Thor") {
                StartCoroutine(DelayAddedForce(hero_shadow, arah, power, shoot_direction.x, 0.71f));
            } else {
                StartCoroutine(DelayAddedForce(hero_shadow, arah, power, shoot_direction.x, 0.725f));
            }
            
    }

    /// <summary>
    /// AI melee attack. It uses the same force tiers, heal roll and skill rolls as
    /// CreateThrowWeaponAI, on a shadow copy of the hero, which launches after a fixed 0.95 s.
    /// </summary>
    public void CreatePlayerShadowAI()
    {
        int tmp_diff = GameMode.Instance.difficulty;
        Vector2 force;
        int force_roll = Random.Range(0,100);

        if (transform.name == "Thor") {
            if(force_roll < 10 + tmp_diff * 10) {
                force = new Vector2(425 + Random.Range(-5, 5), 360 + Random.Range(-5, 5));
            } else if (force_roll < 30 + tmp_diff * 10) {
                force = new Vector2(400 + Random.Range(-5, 5), 360 + Random.Range(-10, 10));
            } else if (force_roll < 60 + tmp_diff * 10) {
                force = new Vector2(350 + Random.Range(-5, 5), 320 + Random.Range(-5, 5));
            } else {
                int spread_roll = Random.Range(0,100);
                if (spread_roll < 50)
                {
                    force = new Vector2(300 + Random.Range(-20, 20), 300 + Random.Range(-20, 20));
                }
                else
                { 
                      force = new Vector2(450 + Random.Range(-20, 20), 450 + Random.Range(-20, 20));
                }
            }
        } else {
            if(force_roll < 10 + tmp_diff * 10) {
                force = new Vector2(-425 + Random.Range(-5, 5), 360 + Random.Range(-5, 5));
            } else if (force_roll < 30 + tmp_diff * 10){
                force = new Vector2(-350 + Random.Range(-5, 5), 350 + Random.Range(-5, 5));
            } else if (force_roll < 60 + tmp_diff * 10){
                force = new Vector2(-300 + Random.Range(-10, 10), 350 + Random.Range(-5, 5));
            } else
            {
                 int spread_roll = Random.Range(0,100);
                if (spread_roll < 50)
                {
                    force = new Vector2(-290 + Random.Range(-20, 20), 290 + Random.Range(-20, 20));
                }
                else
                { 
                    force = new Vector2(-450 + Random.Range(-20, 20), 450 + Random.Range(-20, 20));
                }
            } 
        }

        GameObject hero_shadow = Instantiate(shadow);
        hero_shadow.transform.position = transform.position;
        ChangeShadowEquipment(hero_shadow);


        WeaponThrowed script = hero_shadow.GetComponent<WeaponThrowed>();

        script.base_damage = character_attack;
        script.owner = owner_throw;
        script.weapon_creator = this.gameObject;
        script.type_ranged_weapon = isRanged;

        if (health < max_health / (Random.Range(1.8f, 2.2f)) && !script_heal_skill.is_used){

            if(10 + tmp_diff * 2 >= Random.Range(0,100))
                script_heal_skill.UseSkill();
        } 

        if (Random.Range(0, 100) < 10 + tmp_diff * 1.5f && !script_double_damage_skill.is_used)
        {
            hero_shadow.GetComponent<WeaponThrowed>().power_multiplier = script_double_damage_skill.power_multiplier;
            script_double_damage_skill.UseSkill();
            CheckParticleEffect();
            script_double_damage_skill.isDoneEffect();

        }
        else
        {
            hero_shadow.GetComponent<WeaponThrowed>().power_multiplier = 1;
        }

        if (Random.Range(0, 100) < 15 + tmp_diff * 1.5f && !script_weapon_bigger_skill.is_used)
        {
            script_weapon_bigger_skill.UseSkill();
            CheckParticleEffect();
            hero_shadow.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).localScale = new Vector2(script_weapon_bigger_skill.power_multiplier * hero_shadow.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).localScale.x,
                    script_weapon_bigger_skill.power_multiplier * hero_shadow.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).localScale.y);
            hero_shadow.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(0).localScale = new Vector2(script_weapon_bigger_skill.power_multiplier * hero_shadow.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(0).localScale.x,
                    script_weapon_bigger_skill.power_multiplier * hero_shadow.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(0).localScale.y);
            script_weapon_bigger_skill.isDoneEffect();
        }

        // The AI passes -1 as power, so the push applied is force × -1 × shoot_direction.x.
        // The sign of the final push comes from that product, not from force alone.
        StartCoroutine(DelayAddedForce(hero_shadow, force, -1, shoot_direction.x, 0.95f));
       
    }

    /// <summary>
    /// Keeps the spawned object inactive for delay seconds, then plays the earth-crack effect,
    /// shows it, applies forceVector × power × direction and turns on gravity. The coroutine runs
    /// on this component, not on the spawned object.
    /// </summary>
    IEnumerator DelayAddedForce(GameObject tmp_obj, Vector2 forceVector, float power, float direction, float delay)
    {
        tmp_obj.SetActive(false);
        yield return new WaitForSeconds(delay);
        Particle_Create_EarthCrack();
        tmp_obj.SetActive(true);
        tmp_obj.GetComponent<Rigidbody2D>().AddForce(forceVector * power * direction);
        tmp_obj.GetComponent<Rigidbody2D>().gravityScale = 1;
    }

    /// <summary>
    /// Defense removes 0.35 per point: a damage of 20 against defense 30 leaves 9.5. Only results
    /// at or below 0 become 1, so a small positive remainder such as 0.4 is kept.
    /// </summary>
    public void RecieveDamage(float damage)
    {
        float tmp_damage = damage - character_defense * 0.35f;

        if (tmp_damage <= 0f) {
            tmp_damage = 1;
        }

        // Outside a parry window the full hit lands with the hurt or death animation. Inside it
        // the hit is divided by 1.5, 9.5 becoming about 6.33, and a surviving parry plays no hurt
        // animation.
        if (!isOnParryAction)
        {
            if (transform.name == "Thor") {
                SoundManager.Instance.PlayThorGetHit();
            } else {
                SoundManager.Instance.PlayBulkGetHit();
            }
            health -= tmp_damage;

            if (health <= 0)
            {
                health = 0;
                if (transform.name == "Thor") {
                    // GameOver gets 0 when the transform named Thor dies and 1 for any other
                    // fighter, along with whether the loser was human.
                    GameObject.Find("GameManager").GetComponent<GameScript>().GameOver(0, isHuman);
                    SoundManager.Instance.PlayThorDie();
                } else {
                    GameObject.Find("GameManager").GetComponent<GameScript>().GameOver(1, isHuman);
                    SoundManager.Instance.PlayBulkDie();
                }
                aksi.SetTrigger("isDead");
            }
            else
            {
                aksi.SetTrigger("isHurt");
            }
        }
        else
        {
            SoundManager.Instance.PlayParryWeapon();
            health -= tmp_damage/1.5f;

            if (health <= 0)
            {
                health = 0;
                if (transform.name == "Thor") {
                    GameObject.Find("GameManager").GetComponent<GameScript>().GameOver(0, isHuman);
                    SoundManager.Instance.PlayThorDie();
                } else {
                    GameObject.Find("GameManager").GetComponent<GameScript>().GameOver(1, isHuman);
                    SoundManager.Instance.PlayBulkDie();
                }
                aksi.SetTrigger("isDead");
            }
        }

    }

    /// <summary>
    /// Sets the slider to the drag distance and tints its fill, red to yellow over the lower half
    /// of max_force and yellow to green over the upper half. With max_force 4, a drag of 1 gives a
    /// color halfway from red to yellow. Color.Lerp clamps its factor, so drags past max_force stay
    /// green.
    /// </summary>
    public void SliderPowerColorChange(float power)
    {
        slider_power.GetComponent<Slider>().value = power;
        Color low = Color.red,
        medium = Color.yellow,
        high = Color.green;

        if (power < max_force / 2)
        {
            slider_fill_area.GetComponent<Image>().color = Color.Lerp(low, medium, power / (max_force / 2));
        }
        else
        {
            // The upper half blends yellow to green, reaching green at power equal to max_force.
            slider_fill_area.GetComponent<Image>().color = Color.Lerp(medium, high, (power - max_force / 2) / (max_force / 2));
        }
    }

    public void SliderHealthBarColorChange(float health)
    {
        Color bad = Color.red,
            good = Color.green;


        // The bar fill and hero picture share one red-to-green blend by health fraction: at half
        // health both sit midway between the two colors.
        health_bar.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = Color.Lerp(bad, good, health / max_health);

        hero_pic.GetComponent<Image>().color = Color.Lerp(bad, good, health / max_health);
    }

    public void FixedUpdate()
    {

            // The slider moves 2×deltaTime of the remaining gap each physics step; inside
            // FixedUpdate that is the fixed step, so with a 0.02 s step it closes 4 % of the gap
            // per step.
            health_bar.GetComponent<Slider>().value = Mathf.Lerp(health_bar.GetComponent<Slider>().value, health, 2f* Time.deltaTime);


        SliderHealthBarColorChange(health);
       
            
        
    }

    /// <summary>
    /// Enlarges the double-damage particles to 2.75 while both skills are active and uses 1.5
    /// otherwise. The left particle is touched only for melee fighters.
    /// </summary>
    public void CheckParticleEffect()
    {
        if (script_weapon_bigger_skill.is_on_effect && script_double_damage_skill.is_on_effect)
        {
            script_double_damage_skill.particle_double_damage_right.GetComponent<ParticleSystem>().startSize = 2.75f;
            if (!isRanged)
            {
                script_double_damage_skill.particle_double_damage_left.GetComponent<ParticleSystem>().startSize = 2.75f;
            }

        } else
        {
            script_double_damage_skill.particle_double_damage_right.GetComponent<ParticleSystem>().startSize = 1.5f;
            if (!isRanged)
            {
                script_double_damage_skill.particle_double_damage_left.GetComponent<ParticleSystem>().startSize = 1.5f;
            }
        }
    }

    /// <summary>
    /// Dresses a shadow copy with this hero's current armor and weapon sprites. The indices come
    /// from a PlayerEquipmentScript under EquipmentManager: child 0 for the transform named Thor,
    /// child 1 otherwise. Indices outside equipment_hero_armor or equipment_hero_weapon throw. The
    /// child paths assume a fixed hierarchy: child 0 is the upper body, with arms at 0/1 and 0/2,
    /// and child 1 holds the legs.
    /// </summary>
    public void ChangeShadowEquipment(GameObject tmp_hero)
    {
        PlayerEquipmentScript script;

        if (transform.name == "Thor") {
            script = GameObject.Find("EquipmentManager").transform.GetChild(0).GetComponent<PlayerEquipmentScript>();
        } else {
            script =  GameObject.Find("EquipmentManager").transform.GetChild(1).GetComponent<PlayerEquipmentScript>();    
        }

        //body
        WeaponScript script_hero = GetComponent<WeaponScript>();
        // GetComponent<WeaponScript>() on the same object returns this component, so script_hero
        // reads this fighter's own equipment arrays.
        tmp_hero.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].head;
        tmp_hero.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].neck;
        tmp_hero.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].body;

        //arm kiri
        tmp_hero.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].lengan_left;
        tmp_hero.transform.GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].arm_left;
        tmp_hero.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].hand_left;
        
        //arm kanan
        tmp_hero.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].lengan_right;
        tmp_hero.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].arm_right;
        tmp_hero.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].hand_right;
        
        //kaki left
        tmp_hero.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].leg_left;
        tmp_hero.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].knee_left;
        tmp_hero.transform.GetChild(1).GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].shoes_left;

        //kaki right
        tmp_hero.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].leg_right;
        tmp_hero.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].knee_right;
        tmp_hero.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_armor[script.equipment_armor].shoes_right;
        
        //weapon back
        tmp_hero.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_weapon[script.equipment_weapon].weapon_right;

        //weapon front
        tmp_hero.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = script_hero.equipment_hero_weapon[script.equipment_weapon].weapon_left;
    }


    /// <summary>
    /// Plays the jump sound and shows the earth-crack particle object, which is hidden again 1 s
    /// later by Particle_Stop_EarthCrack.
    /// </summary>
    public void Particle_Create_EarthCrack() {
        //eflek berat hantep capek 
        SoundManager.Instance.PlayJumpEffect();

        earth_crack_particle.SetActive(true);
        Invoke("Particle_Stop_EarthCrack", 1f);
    
    }

    public void Particle_Stop_EarthCrack() {
        earth_crack_particle.SetActive(false);
    }

}
