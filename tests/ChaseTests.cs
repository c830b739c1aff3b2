/*
 * Runs the chase level end to end. Each test calls Build, feeds input or moves objects, advances
 * simulated time with Engine.Step and Engine.Play, and then checks HUD text, component state and
 * saved PlayerPrefs. Settings written to PlayerPrefs come before Build, so the scene starts with
 * them. Checks inside a test follow one another, so each stage starts from the state the one
 * before it left.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class ChaseTests : Scene
{
    [Fact]
    public void SpeedGearDriftAndNitro()
    {
        Build();
        Engine.Play(3);
        // The readout is speed in m/s times 3.6, cut to an int and printed with at least two
        // digits. For example, 20.3 m/s gives 73.08, shown as "73", and 2 m/s gives 7.2, shown as
        // "07".
        Assert.Equal(((int)(c.player.GetComponent<Rigidbody>().velocity.magnitude * 3.6f)).ToString("00"), c.speed_text.text);
        Assert.Equal("3", c.gear_text.text);
        // Half a tank leaves room to rise, so a larger fill after the turn shows that drifting
        // refills nitro.
        c.nitro.fillAmount = 0.5f;
        // The vehicle controller scales turning by speed, up to full effect at 5 m/s, and lets
        // velocity follow the heading only gradually. The car must already be moving for this full
        // lock to slide.
        c.car.steerInput = 1;
        Engine.Play(2);
        Assert.True(c.turbo.total_drift > 0 && c.drift_text.gameObject.activeSelf && c.nitro.fillAmount > 0.5f);
        c.car.steerInput = 0;
        c.turbo.start_nitro();
        // Fill is sampled after start_nitro, so the check measures one second of burn, which must
        // use more than 0.05 of the bar.
        float fill = c.nitro.fillAmount;
        Engine.Play(1);
        Assert.True(c.turbo.turbo_on && c.player.GetComponent<VehicleNitro>().enabled && c.nitro.fillAmount < fill - 0.05f);
        c.turbo.stop_nitro();
        // stop_nitro must switch the VehicleNitro push off at once, without another frame.
        Assert.False(c.player.GetComponent<VehicleNitro>().enabled);
    }

    [Fact]
    public void SelectedCarTuningAndDamageEffects()
    {
        // Car 2 is chosen before Build. After the first Step its tuning must show as a reverse top
        // speed of 17.5.
        PlayerPrefs.SetInt("selected_car", 2);
        Build();
        Engine.Step();
        Assert.Equal(17.5f, c.car.maxSpeedReverse);
        c.nitro.fillAmount = 0f;
        // With an empty bar, start_nitro must refuse and leave turbo_on false.
        c.turbo.start_nitro();
        Assert.False(c.turbo.turbo_on);
        // A quarter of the armor must give front smoke but no explosion. Zero armor then brings
        // the explosion.
        c.armor.fillAmount = 0.25f;
        Engine.Play(0.1f);
        Assert.True(c.turbo.front_smoke_particle.activeSelf && !c.turbo.explosion_particle.activeSelf);
        c.armor.fillAmount = 0f;
        Engine.Play(0.1f);
        Assert.True(c.turbo.explosion_particle.activeSelf);
        // After Engine.Reset car 5 is built fresh, and its body mass and drive force must be 5000
        // and 21000.
        Engine.Reset();
        PlayerPrefs.SetInt("selected_car", 5);
        Build();
        Engine.Step();
        Assert.Equal(5000f, c.player.GetComponent<Rigidbody>().mass);
        Assert.Equal(21000f, c.car.maxDriveForce);
    }

    [Fact]
    public void TouchThirdsSteerRunNitroAndReverse()
    {
        // At 900 pixels wide each third is 300 px: x 850 falls in the right third, 450 in the
        // middle and 50 in the left.
        Engine.ScreenWidth(900);
        Build();
        Engine.Step();
        Engine.Touch(0, 850, 10);
        Engine.Step();
        Assert.Equal(1f, c.car.steerInput);
        // With a right touch and a left touch held together, the expected result is full reverse
        // and zero steering.
        Engine.Touch(1, 50, 10);
        Engine.Step();
        Assert.Equal((-1f, 0f), (c.car.throttleInput, c.car.steerInput));
        Engine.Untouch(0);
        Engine.Untouch(1);
        // A middle touch alone gives throttle 0.8 and turns turbo on. Lifting it turns turbo off
        // on the next step.
        Engine.Touch(2, 450, 10);
        Engine.Step();
        Assert.Equal(0.8f, c.car.throttleInput);
        Assert.True(c.turbo.turbo_on);
        Engine.Untouch(2);
        Engine.Step();
        Assert.False(c.turbo.turbo_on);
        Engine.Touch(3, 50, 10);
        Engine.Step();
        // The left touch is lifted while Time.timeScale is 0. After time resumes, a right touch
        // must still give throttle 0.8 and steer 1.
        Time.timeScale = 0f;
        Engine.Untouch(3);
        Engine.Step();
        Time.timeScale = 1f;
        Engine.Touch(4, 850, 10);
        Engine.Step();
        Assert.Equal((0.8f, 1f), (c.car.throttleInput, c.car.steerInput));
    }

    [Fact]
    public void PoliceCarDrivesAtThePlayer()
    {
        Build(police: true);
        // The player is 100 units ahead on z, and the first cop must close the gap by more than 20
        // units in four seconds.
        Hold(c.player, new Vector3(0f, 0f, 100f));
        Engine.Step();
        float gap = Gap(c.cops[0], c.player.transform);
        Engine.Play(4);
        Assert.True(Gap(c.cops[0], c.player.transform) < gap - 20);
    }

    [Fact]
    public void HitsPutAwayPaysNearThePlayerAndDespawnsFar()
    {
        Build(police: true);
        Hold(c.player, Vector3.zero);
        Engine.Step();
        // The first cop is moved 3 units from the player to make contact. The second is sent 300
        // units away.
        MOVER near = c.cops[0], far = c.cops[1];
        near.transform.position = new Vector3(0f, 0f, 3f);
        Engine.Step();
        // One contact must leave the near cop at health 90.
        Assert.Equal(90f, near.current_health);
        near.current_health = 0f;
        Engine.Step();
        Assert.True(near.explosion_particles.activeSelf);
        // At health 0 the explosion shows at once. A second later the car is gone and 10 money is
        // paid, padded to eight digits as "00000010 $".
        Engine.Play(1);
        Assert.False(near.gameObject.activeSelf);
        Assert.Equal("00000010 $", c.money_text.text);
        // At x 300 the far cop must vanish without a payout, so the wallet stays at 10.
        far.transform.position = new Vector3(300f, 0f, 0f);
        Engine.Step();
        Assert.False(far.gameObject.activeSelf);
        Assert.Equal(10, c.wallet.total_game_money);
    }

    [Fact]
    public void ReversesWhenStuckAndRegainsSpeedAfter60s()
    {
        Build(police: true);
        Hold(c.player, Vector3.zero);
        // Only the first cop stays active, so no other car can push it.
        foreach (MOVER m in c.cops.Skip(1)) m.gameObject.SetActive(false);
        Rigidbody rb = Hold(c.cops[0].gameObject, new Vector3(0f, 0f, 100f));
        Engine.Step();
        var vc = c.cops[0].GetComponent<VehicleController>();
        Assert.Equal(30f, vc.maxSpeedForward);
        // A sideways drift of 0.1 m/s, with a wall 1 unit ahead, keeps the cop from making
        // progress.
        rb.velocity = new Vector3(0.1f, 0f, 0f);
        Chase.Part<BoxCollider>("Wall", null, new Vector3(0f, 0f, 101f));
        Engine.Play(1.5f);
        // After 1.5 s the cop must set throttle to -250. The vehicle controller clamps throttle to
        // -1..1, so this is full reverse.
        Assert.Equal(-250f, vc.throttleInput);
        // Touching the wall must leave the cop at health 90.
        Assert.Equal(90f, c.cops[0].current_health);
        // About 41.6 s after the first Play, maxSpeedForward must have risen from 30 to 50.
        Engine.Play(40.1f);
        Assert.Equal(50f, vc.maxSpeedForward);
    }

    [Fact]
    public void PayoutsRaiseTheStarsAndTheirHazards()
    {
        Build();
        Engine.Play(1);
        // Each police_car payment adds 10 money and 1 penality point, so two payments give
        // "00000020 $" and 2. A bonus then adds 200, for 220.
        c.wallet.transactions("police_car");
        c.wallet.transactions("police_car");
        Assert.Equal(("00000020 $", 2), (c.money_text.text, c.stars.penality));
        c.wallet.transactions("bonus");
        Assert.Equal("00000220 $", c.money_text.text);
        // penality is set past each threshold in turn: 21 must give two stars and the helicopter,
        // 41 the airstrike and 61 the mines.
        c.stars.penality = 21;
        Engine.Play(0.1f);
        Assert.Equal(2, c.stars.stars_number);
        Assert.True(c.stars.helicopter.activeSelf);
        // Star image 1 takes cl_chase and image 2 does not, so two stars colour the images up to
        // index 1.
        Assert.Equal(c.stars.cl_chase, c.star_images[1].color);
        Assert.NotEqual(c.stars.cl_chase, c.star_images[2].color);
        c.stars.penality = 41;
        Engine.Play(2);
        // At 41 the airstrike stays off while the car moves. It must come on only once the
        // player's velocity is zero.
        Assert.False(c.stars.airstrike.activeSelf);
        Hold(c.player, c.player.transform.position).velocity = Vector3.zero;
        Engine.Play(0.1f);
        Assert.True(c.stars.airstrike.activeSelf);
        c.stars.penality = 61;
        Engine.Play(0.1f);
        Assert.True(c.stars.mines_group.activeSelf);
    }

    [Fact]
    public void PoliceAroundASlowCarBustIt()
    {
        Build();
        Hold(c.player, Vector3.zero);
        // A still car has a police-tagged collider 5 units away. After 4 s the damage overlay
        // shows but the player is not yet busted. After 8.1 s the game ends as "Busted".
        var parked = Chase.Node("Parked police", null, new Vector3(5f, 0f, 0f));
        parked.tag = "Police";
        parked.AddComponent<BoxCollider>();
        Engine.Play(4);
        Assert.NotEqual(0f, c.damage.color.a);
        Assert.False(c.manager.is_busted);
        Engine.Play(4.1f);
        Assert.Equal("Busted", c.ending_text.text);
        // The busted end hides the HUD and the police, blurs the main camera, slows time to 0.3
        // and shows no ad.
        Assert.True(c.end_panel.activeSelf && !c.hud.activeSelf && !c.police.activeSelf);
        Assert.True(Camera.main.GetComponent<Blur>().enabled);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Empty(Engine.adsShown);
    }

    [Fact]
    public void HitsDropArmorUntilWreckedAndEverySecondGameShowsAnAd()
    {
        // ads_timer is set to 1 before Build; with it, this game's end must show the "interse" ad.
        PlayerPrefs.SetInt("ads_timer", 1);
        Build(police: true);
        Hold(c.player, Vector3.zero);
        Engine.Step();
        // A cop 3 units away, moving forward at 1 m/s, hits the player once and must leave armor
        // at 0.9.
        Hold(c.cops[0].gameObject, new Vector3(0f, 0f, 3f)).velocity = Vector3.forward;
        Engine.Step();
        Assert.Equal(0.9f, c.armor.fillAmount, 3);
        // Emptying the armor must end the game as "Wrecked" on the next step.
        c.armor.fillAmount = 0f;
        Engine.Step();
        Assert.Equal("Wrecked", c.ending_text.text);
        Assert.Equal(new[] { "interse" }, Engine.adsShown);
    }

    [Fact]
    public void CarOnItsRoofIsResetAndRammingPushesCarsAway()
    {
        Build();
        Engine.Step();
        // Rolled 180 degrees about z, the car is upside down. After 3.4 s its up vector must point
        // up again, with y above 0.99.
        c.player.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
        Engine.Play(3.4f);
        Assert.True(c.player.transform.up.y > 0.99f);
        Engine.Play(3);
        // A gravity-less police body 3 units ahead must move away along the player's forward at
        // more than 1 m/s after one step.
        var cop = Chase.Node("Police car", null, c.player.transform.position + c.player.transform.forward * 3f);
        cop.tag = "Police";
        Rigidbody rb = Chase.Body(cop, 1000f, Vector3.one);
        rb.useGravity = false;
        Engine.Step();
        Assert.True(Vector3.Dot(rb.velocity, c.player.transform.forward) > 1f);
    }

    [Fact]
    public void StatsCountEachSecondFreezeAtTheEndAndAreSaved()
    {
        // Saved money starts at 100. The round earns 275 (250 for time, 5 for drift, 20 for two
        // police cars), so the saved total must become 375.
        PlayerPrefs.SetFloat("all_player_money", 100f);
        Build();
        Engine.Step();
        c.wallet.transactions("police_car");
        c.wallet.transactions("police_car");
        // 5000 drift points must show as "5K PTS" and pay "5 $".
        c.turbo.total_drift = 5000;
        Engine.Play(41);
        Assert.Equal(new[] { "250 $", "5 $", "20 $", "2", "5K PTS", "275 $" },
            new[] { c.time_money, c.drift_money, c.casualties_money, c.casualties, c.drift_counter, c.total_money }.Select(t => t.text));
        // Wrecking freezes the stats, so a third police_car payment afterwards still leaves
        // casualties at "2".
        c.armor.fillAmount = 0f;
        Engine.Step();
        c.wallet.transactions("police_car");
        Engine.Play(5);
        Assert.Equal("2", c.casualties.text);
        // The saved total is read back only after the stats object is removed with
        // DestroyImmediate.
        Object.DestroyImmediate(c.stats.gameObject);
        Assert.Equal(375f, PlayerPrefs.GetFloat("all_player_money"));
    }

    [Fact]
    public void PickupsGiveEachRewardAndComeBackFarAway()
    {
        // A fixed seed makes the rewards repeat from run to run. The loop still runs until all
        // three kinds have been added to seen.
        Random.InitState(1);
        Build();
        Hold(c.player, Vector3.zero);
        var bonus = Chase.Node("Bonus");
        bonus.AddComponent<AudioSource>();
        var manager = bonus.AddComponent<bonus_manager>();
        var pickup = Chase.Node("Pickup", bonus.transform, default, false);
        pickup.AddComponent<collect_onj>();
        // One spawn point is 150 units from the origin and one is 5 units away.
        manager.positions = new[] { new Vector3(0f, 0f, 150f), new Vector3(0f, 0f, 5f) };
        manager.result_image = Chase.Part<Image>("Result", c.hud.transform);
        manager.result_image.gameObject.AddComponent<Animator>();
        manager.result_image.gameObject.SetActive(false);
        manager.sounds = new[] { new AudioClip("pick"), new AudioClip("gun"), new AudioClip("armor"), new AudioClip("nitro") };
        (manager.nitro, manager.armor) = (c.nitro, c.armor);
        Engine.Step();
        var seen = new System.Collections.Generic.HashSet<int>();
        do
        {
            c.nitro.fillAmount = c.armor.fillAmount = 0.5f;
            c.player.transform.position = pickup.transform.position;
            Engine.Play(0.1f);
            Assert.True(!pickup.activeSelf && manager.result_image.gameObject.activeSelf);
            Engine.Play(1.4f);
            // Exactly one reward must apply, selected by x: 0 enables the auto gun, 1 fills the
            // armor and 2 fills the nitro, each starting from the half bars set every round.
            Assert.Equal(new[] { 0, 1, 2 }.Select(k => k == manager.x), new[] { c.auto_gun.enabled, c.armor.fillAmount > 0.99f, c.nitro.fillAmount > 0.99f });
            seen.Add(manager.x);
            // 15.5 s after the pickup, the gun must be off again and the pickup back at least 100
            // units from the player.
            Engine.Play(14);
            Assert.True(pickup.activeSelf && !c.auto_gun.enabled && Gap(pickup.transform, c.player.transform) >= 100f);
        } while (seen.Count < 3);
        c.player.transform.position = pickup.transform.position;
        Engine.Play(0.1f);
        // At z 80 both points are under 100 units away (70 and 75). Play(15) must still return
        // within 9 s of real time and leave the pickup hidden.
        c.player.transform.position = new Vector3(0f, 0f, 80f);
        Assert.True(System.Threading.Tasks.Task.Run(() => Engine.Play(15)).Wait(9000));
        Assert.False(pickup.activeSelf);
        // Back at the origin only the point at z 150 is far enough, so the pickup must reappear
        // there.
        c.player.transform.position = Vector3.zero;
        Engine.Play(10);
        Assert.Equal(150f, pickup.transform.position.z);
    }

    [Fact]
    public void AutoGunFiresAtTheNearestPoliceCarWithin50()
    {
        Build(police: true);
        Hold(c.player, Vector3.zero);
        // The cops start at x 60 and then every 100 units, all beyond 50, so the first step must
        // fire nothing.
        for (int i = 0; i < c.cops.Length; i++) Hold(c.cops[i].gameObject, new Vector3(i * 100f + 60f, 0f, 0f)).velocity = Vector3.forward;
        c.auto_gun.enabled = true;
        Engine.Step();
        Assert.Null(GameObject.Find("Player bullet(Clone)"));
        // With both cops straight ahead within 50 units, the shot must travel at 1000 along z with
        // no x part.
        c.cops[0].transform.position = new Vector3(0f, 0f, 40f);
        c.cops[1].transform.position = new Vector3(0f, 0f, 20f);
        Engine.Step();
        Rigidbody shot = GameObject.Find("Player bullet(Clone)").GetComponent<Rigidbody>();
        Assert.Equal(1000f, shot.velocity.z, 1);
        Assert.Equal(0f, shot.velocity.x, 1);
    }

    [Fact]
    public void RightButtonShowsTheGunLeftFiresThenItReloadsScrollPicksAnother()
    {
        Build();
        // The gravity-less bullet is registered as a prefab, so fired copies appear as "Hand gun
        // bullet(Clone)".
        var bullet = Chase.Part<Rigidbody>("Hand gun bullet");
        bullet.useGravity = false;
        Engine.Prefab(bullet.gameObject);
        var fire = Chase.Part<FIRE_MANAGER>("Fire manager");
        fire.gun_canvas = Chase.Node("Gun canvas", null, default, false);
        fire.guns = new GameObject[2];
        fire.gun_img = new GameObject[2];
        for (int n = 0; n < 2; n++)
        {
            var gun = Chase.Part<player_gun>("Gun " + n, c.player.transform);
            (gun.bullet, gun.bullet_speed, gun.reload_time) = (bullet, 100f, 1f);
            fire.guns[n] = gun.gameObject;
            fire.gun_img[n] = Chase.Node("Gun image " + n, null, default, false);
            gun.gameObject.SetActive(false);
        }
        var first = fire.guns[0].GetComponent<player_gun>();
        // Holding the right button shows gun 0, its image and the gun canvas. The left button then
        // fires at 100 along the player's forward and starts a reload.
        Engine.Mouse(1, true);
        Engine.Step();
        Assert.True(fire.guns[0].activeSelf && fire.gun_img[0].activeSelf && fire.gun_canvas.activeSelf);
        Engine.Mouse(0, true);
        Engine.Step();
        Vector3 shot = GameObject.Find("Hand gun bullet(Clone)").GetComponent<Rigidbody>().velocity;
        Assert.Equal(100f, Vector3.Dot(shot, c.player.transform.forward), 2);
        Assert.True(first.is_reloading && !first.can_fire);
        Engine.Mouse(0, false);
        // After 0.7 s gun 0 must be ready to fire again.
        Engine.Play(0.7f);
        Assert.True(first.can_fire && !first.is_reloading);
        Engine.Mouse(1, false);
        Engine.Step();
        Assert.False(fire.guns[0].activeSelf);
        // A scroll of 0.1 while the gun is hidden must make the next right press show gun 1.
        Engine.Axis("Mouse ScrollWheel", 0.1f);
        Engine.Step();
        Engine.Mouse(1, true);
        Engine.Step();
        Assert.True(fire.i == 1 && fire.guns[1].activeSelf);
    }

    [Fact]
    public void RouteShowsPaysAndEndsAfterTheLastWaypoint()
    {
        Build();
        Hold(c.player, Vector3.zero);
        var route = Chase.Part<levels_gameplay>("Route");
        route.wayPoints = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The waypoints sit at z 30, 60 and 90, are tagged bonus, Untagged and police_car, and
            // start hidden.
            route.wayPoints[i] = Chase.Node("Waypoint " + i, null, new Vector3(0f, 0f, 30f * i + 30f), false);
            route.wayPoints[i].tag = new[] { "bonus", "Untagged", "police_car" }[i];
        }
        (route.distance, route.chase_group, route.money_manager) = (5f, c.police, c.wallet.gameObject);
        route.bousole = Chase.Node("Compass", null, default, false);
        Engine.Step();
        // The compass must point along +z, toward the first waypoint at z 30.
        Assert.True(route.wayPoints[0].activeSelf && route.bousole.activeSelf);
        Assert.Equal(1f, route.bousole.transform.forward.z, 3);
        c.player.transform.position = new Vector3(0f, 0f, 30f);
        Engine.Step();
        // Reaching the first waypoint destroys it, shows the next one, wakes the police and pays
        // 200 for the bonus tag.
        Assert.True(c.police.activeSelf && route.wayPoints[1].activeSelf && route.wayPoints[0] == null);
        Assert.Equal("00000200 $", c.money_text.text);
        c.player.transform.position = new Vector3(0f, 0f, 60f);
        Engine.Step();
        c.player.transform.position = new Vector3(0f, 0f, 90f);
        Engine.Play(0.1f);
        Assert.Equal("00000210 $", c.money_text.text);
        // The last waypoint pays 10 for police_car, giving 210, and destroys the route. Unity's ==
        // null is true for the destroyed component, but its bousole field can still be read.
        Assert.True(route == null && !route.bousole.activeSelf);
    }

    [Fact]
    public void CameraFollowsFromAboveAndSeesThroughOneBlockingMesh()
    {
        Build();
        Hold(c.player, Vector3.zero);
        // The wall sits between the player and the camera, which must be at height 55.
        var wall = Chase.Part<MeshRenderer>("Wall", null, new Vector3(0f, 27f, -15f));
        wall.gameObject.AddComponent<BoxCollider>().size = new Vector3(6f, 6f, 6f);
        Engine.Step();
        Assert.Equal(55f, c.cam.transform.position.y, 3);
        // A blocking mesh must switch to transparent_mat, then return to standard_mat within 1.4 s
        // of being moved aside.
        Assert.Same(c.follow.transparent_mat, wall.material);
        Color bg = c.cam.GetComponent<EdgeDetection>().edgesOnlyBgColor;
        // The red channel of the edge-detection background must stay between 180 and 250 out of
        // 255.
        Assert.InRange(bg.r, 180f / 255f, 250f / 255f);
        wall.transform.position = new Vector3(50f, 0f, 0f);
        Engine.Play(1.4f);
        Assert.Same(c.follow.standard_mat, wall.material);
        c.player.transform.position = new Vector3(100f, 0f, 0f);
        Engine.Play(3);
        // After the player moves to x 100, the camera must reach x 95..100 within 3 s.
        Assert.InRange(c.cam.transform.position.x, 95f, 100f);
    }

    [Fact]
    public void OtherCamerasFollowZoomLookAroundAndWiden()
    {
        Build();
        Hold(c.player, Vector3.zero);
        var smooth = Chase.Part<brackeys_cam>("Smooth camera", null, new Vector3(0f, 0f, -100f));
        (smooth.target, smooth.offset) = (c.player.transform, new Vector3(0f, 5f, -10f));
        var zoom = Chase.Part<Camera>("Zoom camera");
        // The zoom camera starts at 90 degrees and must reach 59 after one second at speed 1.
        zoom.fieldOfView = 90f;
        zoom.gameObject.AddComponent<cam_fade_in_out>().speed = 1f;
        var mini = Chase.Part<Camera>("Mini map");
        var map = mini.gameObject.AddComponent<mini_map>();
        (map.update_view_rate, map.min_view, map.max_view) = (1f, 40f, 80f);
        var looks = c.player.AddComponent<player_cams>();
        (looks.back_cam, looks.left_cam, looks.right_cam) = (Chase.Node("Back"), Chase.Node("Left"), Chase.Node("Right"));
        // UpArrow held with Alpha8 must show the back view and hide the main camera. Keypad4 then
        // switches to the left view.
        Engine.Key(KeyCode.UpArrow, true);
        Engine.Key(KeyCode.Alpha8, true);
        Engine.Play(1);
        Assert.True(Vector3.Distance(new Vector3(0f, 5f, -10f), smooth.transform.position) < 0.5f);
        Assert.Equal(59f, zoom.fieldOfView);
        Assert.Equal(80f, mini.fieldOfView);
        Assert.True(looks.back_cam.activeSelf && !c.cam.gameObject.activeSelf);
        Engine.Key(KeyCode.Alpha8, false);
        Engine.Key(KeyCode.UpArrow, false);
        Engine.Key(KeyCode.Keypad4, true);
        Engine.Play(1);
        Assert.True(looks.left_cam.activeSelf && !looks.back_cam.activeSelf && !c.cam.gameObject.activeSelf);
        Assert.Equal(40f, mini.fieldOfView);
    }
}
