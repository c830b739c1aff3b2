using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The map scene of the chase, built in code and wired as the inspector wires it: the player's car with
/// its HUD, the money, the wanted stars with the helicopter, air strike and mines, the police, the main
/// camera, the end canvas with the stats, and the ads.
/// </summary>
public class Chase
{
    public GameObject level, player, hud, police, end_panel;
    public EVP.VehicleController car;
    public Turbo_manager turbo;
    public busted_wrecked_manager manager;
    public player_auto_gun auto_gun;
    public money wallet;
    public chase_stars stars;
    public MOVER[] cops;
    public Camera cam;
    public CameraController follow;
    public STATS stats;
    public Text speed_text, gear_text, drift_text, money_text, ending_text, time_money, drift_money, casualties_money, drift_counter, casualties, total_money;
    public Image nitro, armor, damage;
    public Image[] star_images;

    public static GameObject Node(string name, Transform parent = null, Vector3 at = default, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = at;
        go.SetActive(active);
        return go;
    }

    public static T Part<T>(string name, Transform parent = null, Vector3 at = default) where T : Component, new() =>
        Node(name, parent, at).AddComponent<T>();

    /// <summary>A body of the given size and mass with its box collider, set rolling forward.</summary>
    public static Rigidbody Body(GameObject go, float mass, Vector3 size, float rolling = 0f)
    {
        go.AddComponent<BoxCollider>().size = size;
        var rb = go.AddComponent<Rigidbody>();
        rb.mass = mass;
        rb.velocity = go.transform.forward * rolling;
        return rb;
    }

    /// <summary>A prefab of a sprite mark left on the ground.</summary>
    public static GameObject Mark(string name) => Engine.Prefab(Part<SpriteRenderer>(name).gameObject);

    public static Chase Build()
    {
        var c = new Chase();
        c.level = Node("Level");
        c.hud = Node("In game canvas");
        c.speed_text = Part<Text>("Speed", c.hud.transform);
        c.gear_text = Part<Text>("Gear", c.hud.transform);
        c.drift_text = Part<Text>("Drift", c.hud.transform);
        c.nitro = Part<Image>("Nitro", c.hud.transform);
        c.armor = Part<Image>("Armor", c.hud.transform);
        c.damage = Part<Image>("Damage", c.hud.transform);
        c.damage.color = new Color(1f, 1f, 1f, 0f);
        c.money_text = Part<Text>("Money text", Node("Money canvas", c.hud.transform).transform);
        c.star_images = new Image[5];
        for (int i = 0; i < 5; i++) c.star_images[i] = Part<Image>("Star " + i, c.hud.transform);

        var ads = Part<ads_manager>("Ads");

        c.cam = Part<Camera>("Main Camera", null, new Vector3(0f, 20f, -30f));
        c.cam.tag = "MainCamera";
        c.cam.gameObject.AddComponent<Blur>().enabled = false;
        c.cam.gameObject.AddComponent<Reaktion.JitterMotion>().enabled = false;
        c.follow = c.cam.gameObject.AddComponent<CameraController>();
        c.follow.egd = c.cam.gameObject.AddComponent<EdgeDetection>();
        c.follow.transparent_mat = new Material("transparent");
        c.follow.standard_mat = new Material("standard");

        var stars = Node("Stars manager", c.level.transform);
        c.stars = stars.AddComponent<chase_stars>();
        c.stars.ui_stars = c.star_images;
        c.stars.cl_normal = new Color(0.5f, 0.5f, 0.5f);
        c.stars.cl_chase = new Color(1f, 0.8f, 0f);
        c.stars.helicopter = Node("Helicopter", c.level.transform, new Vector3(0f, 30f, -150f), false);
        Rigidbody heli_body = Body(c.stars.helicopter, 2000f, new Vector3(4f, 3f, 8f));
        heli_body.useGravity = false;
        heli_body.drag = 1f;
        var heli = c.stars.helicopter.AddComponent<helicopter_ai_phy>();
        heli.speed = 20;
        heli.rotation_speed = 2f;

        var strike = Node("Air strike", stars.transform, default, false);
        strike.AddComponent<AudioSource>();
        var air = strike.AddComponent<Air_STRIKE>();
        air.ground_texture = Mark("Scorch");
        air.explosion_sound = new AudioClip("explosion");
        air.voice_warning = new AudioClip("warning");
        var blast = Node("Explosion", Node("Scope", strike.transform).transform, default, false);
        Node("Fire", blast.transform, default, false);
        Node("Smoke", blast.transform, default, false);
        c.stars.airstrike = strike;

        c.stars.mines_group = Node("Mines", stars.transform, default, false);
        for (int i = 0; i < 4; i++)
        {
            var mine = Node("Mine " + i, c.stars.mines_group.transform, new Vector3(i * 40f - 60f, 0f, 120f));
            mine.tag = "mines";
            mine.AddComponent<BoxCollider>();
            mine.AddComponent<AudioSource>();
            mine.AddComponent<mines>().ground_texture = Mark("Mine mark");
            Node("Mine blast", mine.transform, mine.transform.position, false);
        }

        var money_object = Node("Money");
        c.wallet = money_object.AddComponent<money>();
        c.wallet.money_canvas = c.money_text.transform.parent.gameObject;
        c.wallet.stars_manager = stars;

        c.police = Node("Police");
        c.cops = new MOVER[8];
        for (int i = 0; i < c.cops.Length; i++)
        {
            var cop = Node("Police car " + i, c.police.transform, Quaternion.Euler(0f, i * 45f, 0f) * Vector3.forward * (60f + i * 10f));
            cop.tag = "Police";
            cop.transform.LookAt(Vector3.zero);
            Body(cop, 1200f, new Vector3(2f, 1.5f, 4.5f), 5f);
            cop.AddComponent<EVP.VehicleController>().maxSpeedForward = 50f;
            cop.AddComponent<AudioSource>();
            c.cops[i] = cop.AddComponent<MOVER>();
            c.cops[i].rot_speed = 3f;
            c.cops[i].sirens = new[] { new AudioClip("siren 1"), new AudioClip("siren 2") };
            c.cops[i].explosion_particles = Node("Police explosion", cop.transform, cop.transform.position);
        }

        c.player = Node("Player car");
        c.player.tag = "Player";
        Body(c.player, 1200f, new Vector3(2f, 1.5f, 4.5f));
        c.car = c.player.AddComponent<EVP.VehicleController>();
        c.car.maxSpeedForward = 45f;
        c.player.AddComponent<VehicleNitro>().enabled = false;
        var bullet = Node("Player bullet");
        bullet.tag = "Player_Bullet";
        Body(bullet, 1f, new Vector3(0.3f, 0.3f, 0.3f)).useGravity = false;
        c.auto_gun = c.player.AddComponent<player_auto_gun>();
        c.auto_gun.bullet = Engine.Prefab(bullet).GetComponent<Rigidbody>();
        c.auto_gun.enabled = false;

        c.turbo = c.player.AddComponent<Turbo_manager>();
        Transform p = c.player.transform;
        c.turbo.explosion_particle = Node("Car explosion", p, default, false);
        c.turbo.front_smoke_particle = Node("Front smoke", p, default, false);
        c.turbo.drift_props = Node("Drift smoke", p, default, false);
        c.turbo.turbo_particle = Node("Turbo", p, default, false);
        c.turbo.nitro_start_sound = Node("Nitro start sound", p, default, false);
        c.turbo.nitro_loop_sound = Node("Nitro loop sound", p, default, false);
        c.turbo.car_vitesse_text = c.gear_text;
        c.turbo.speed_text = c.speed_text;
        c.turbo.car_drift_text = c.drift_text;
        c.turbo.nitro_fill_img = c.nitro;
        c.turbo.first_gear_max = 20;
        c.turbo.second_gear_max = 50;
        c.turbo.third_gear_max = 80;
        c.turbo.foorth_gear_max = 110;
        c.turbo.five_gear_max = 150;
        c.turbo.six_gear_max = 250;
        c.player.AddComponent<mobile_input_manager>();

        var box = Node("Box", p);
        box.AddComponent<AudioSource>();
        box.AddComponent<busted_col>().damage_img = c.damage;

        var end = Node("End canvas");
        c.end_panel = Node("End panel", end.transform, default, false);
        Transform e = c.end_panel.transform;
        c.ending_text = Part<Text>("Busted or wrecked", e);
        c.stats = end.AddComponent<STATS>();
        c.stats.money_obj = money_object;
        c.stats.time_money = c.time_money = Part<Text>("Time money", e);
        c.stats.drift_money = c.drift_money = Part<Text>("Drift money", e);
        c.stats.casulties_money = c.casualties_money = Part<Text>("Casualties money", e);
        c.stats.total_drift_counter_text = c.drift_counter = Part<Text>("Drift points", e);
        c.stats.total_casualties = c.casualties = Part<Text>("Casualties", e);
        c.stats.total_money_text = c.total_money = Part<Text>("Total money", e);

        c.manager = c.player.AddComponent<busted_wrecked_manager>();
        c.manager.adver_manager = ads.gameObject;
        c.manager.police_object = c.police;
        c.manager.able_toforce = true;
        c.manager.force_apllied_for_others = 20;
        c.manager.police_damage_value = 0.2f;
        c.manager.bullet_damage_value = 0.02f;
        c.manager.end_canvas = c.end_panel;
        c.manager.in_game_canvas = c.hud;
        c.manager.expl_sound = Node("Explosion sound", p, default, false);
        c.manager.drift_text = c.drift_text;
        c.manager.box = box;
        c.manager.wrecked_busted_text = c.ending_text;
        c.manager.armor_img = c.armor;
        return c;
    }
}
