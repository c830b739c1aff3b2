/*
 * Tests the level hazards: airstrike, mines, missile, explosive push, artillery, helicopter,
 * roadblock, officer and traffic light. Each test takes its hazard from the built scene or builds
 * it with the Chase helpers, steps time, and then checks which children are lit, how bodies move
 * and what gets spawned. The explosive and traffic-light tests build their parts without calling
 * Build.
 */
using Reaktion;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class HazardTests : Scene
{
    /// <summary>
    /// Tells whether child number child of t is active; these tests read effects by which children
    /// are switched on.
    /// </summary>
    static bool Lit(Transform t, int child) => t.GetChild(child).gameObject.activeSelf;

    [Fact]
    public void AirStrikeWarnsMarksExplodesAndSwitchesOffOnEachActivation()
    {
        Build();
        Hold(c.player, new Vector3(10f, 0f, 10f));
        GameObject strike = c.stars.airstrike;
        Transform scope = strike.transform.GetChild(0);
        var shake = c.cam.GetComponent<JitterMotion>();
        // Two rounds check that the strike rearms every time it is switched on.
        for (int round = 0; round < 2; round++)
        {
            c.player.transform.position = new Vector3(10f, 0f, 10f);
            strike.SetActive(true);
            Assert.Same(strike.GetComponent<Air_STRIKE>().voice_warning, strike.GetComponent<AudioSource>().clip);
            // The scope is placed 3 units above the player at activation and stays there after the
            // player leaves.
            Assert.Equal(new Vector3(10f, 3f, 10f), scope.position);
            c.player.transform.position = Vector3.zero;
            // Nothing is lit at 4.6 s. By 4.8 s the blast child is on and the camera shakes. By
            // 10.8 s the strike, the shake and the blast are all off.
            Engine.Play(4.6f);
            Assert.False(Lit(scope, 0));
            Engine.Play(0.2f);
            Assert.True(Lit(scope, 0) && Lit(scope.GetChild(0), 1) && shake.enabled);
            Engine.Play(6f);
            Assert.False(strike.activeSelf || shake.enabled || Lit(scope, 0));
        }
        GameObject mark = GameObject.Find("Scorch(Clone)");
        // A "Scorch(Clone)" must lie at (10, 1, 10), parented to the level object.
        Assert.Equal((new Vector3(10f, 1f, 10f), c.level.transform), (mark.transform.position, mark.transform.parent));
    }

    [Fact]
    public void MinesBlowUpOnPoliceOrAMissileFlagPushShakeAndLeaveAMark()
    {
        Build(police: true);
        Hold(c.player, new Vector3(-60f, 0f, 80f));
        c.stars.mines_group.SetActive(true);
        Transform mine = c.stars.mines_group.transform.GetChild(0);
        Engine.Step();
        // A cop on the mine sets it off within one step: the blast child lights, the camera
        // shakes, the sound plays and the cop is pushed upward.
        c.cops[0].transform.position = mine.position;
        Engine.Step();
        Assert.True(Lit(mine, 0) && c.cam.GetComponent<JitterMotion>().enabled && mine.GetComponent<AudioSource>().isPlaying);
        Assert.True(c.cops[0].GetComponent<Rigidbody>().velocity.y > 0f);
        // After 1.1 s the mine is gone and a mark sits one unit above its spot.
        Engine.Play(1.1f);
        Assert.False(mine.gameObject.activeSelf || c.cam.GetComponent<JitterMotion>().enabled);
        Assert.Equal(mine.position + Vector3.up, GameObject.Find("Mine mark(Clone)").transform.position);
        Transform flagged = c.stars.mines_group.transform.GetChild(1);
        // Setting touched_bymissle alone must set off the second mine on the next step.
        flagged.GetComponent<mines>().touched_bymissle = true;
        Engine.Step();
        Assert.True(Lit(flagged, 0));
    }

    [Fact]
    public void MissileBlastsThreeTimesFlagsMinesAndFinishesWhatTouchesIt()
    {
        Build(police: true);
        Hold(c.player, new Vector3(-50f, 0f, 60f));
        c.stars.mines_group.SetActive(true);
        Engine.Step();
        var missile = Chase.Node("Missile", null, new Vector3(-50f, 0f, 120f), false);
        missile.AddComponent<BoxCollider>();
        missile.AddComponent<expolder>();
        Rigidbody crate = Chase.Body(Chase.Node("Crate", null, new Vector3(-50f, 0f, 100f)), 1e6f, Vector3.one);
        crate.useGravity = false;
        Hold(c.cops[0].gameObject, missile.transform.position);
        // Enabling the missile flags the first mine at once, before any step. A cop at the
        // missile's spot must have 0 health after one step.
        missile.SetActive(true);
        Assert.True(c.stars.mines_group.transform.GetChild(0).GetComponent<mines>().touched_bymissle);
        Engine.Step();
        Assert.Equal(0f, c.cops[0].current_health);
        // The crate sits 20 units closer to the origin on z, and three blasts 2.7 s apart must
        // each push it toward -z. Its velocity is cleared after each blast, so a fourth push would
        // show, and none may come.
        for (int blast = 0; blast < 3; blast++)
        {
            Assert.True(crate.velocity.z < 0f);
            crate.velocity = Vector3.zero;
            Engine.Play(2.7f);
        }
        Assert.Equal(Vector3.zero, crate.velocity);
    }

    [Fact]
    public void AnyHitPushesTheBodiesAroundAndStopsTheirAgents()
    {
        var barrel = Chase.Node("Barrel");
        barrel.AddComponent<BoxCollider>();
        var push = barrel.AddComponent<explosive>();
        (push.expl_power, push.expl_radius) = (1000, 20);
        Rigidbody crate = Chase.Body(Chase.Node("Crate", null, new Vector3(0.8f, 0f, 0f)), 1f, Vector3.one);
        Rigidbody walker = Chase.Body(Chase.Node("Walker", null, new Vector3(0f, 0f, 5f)), 1f, Vector3.one);
        var agent = walker.gameObject.AddComponent<NavMeshAgent>();
        Engine.Step();
        Assert.True(crate.velocity.x > 0f && walker.velocity.z > 0f && !agent.enabled);
    }

    [Fact]
    public void ArtilleryTurnsToThePlayerInRangeAndFiresNewOrPooledShells()
    {
        Build();
        Hold(c.player, Vector3.zero);
        // Builds an artillery piece that fires copies of a new gravity-less shell, with range 100,
        // turn speed 10 and one shot per second.
        artillery Gun(string shell, Vector3 at, bool pooling)
        {
            Rigidbody prefab = Chase.Body(Chase.Node(shell), 10f, Vector3.one);
            prefab.useGravity = false;
            prefab.gameObject.AddComponent<TrailRenderer>();
            prefab.gameObject.AddComponent<AudioSource>();
            prefab.gameObject.AddComponent<bulet>().bullet_start_sound = new[] { new AudioClip("shot") };
            var gun = Chase.Part<artillery>("Artillery", null, at);
            (gun.bullet, gun.pooling, gun.max_fire_dist, gun.turrent_rot_speed, gun.custom_cadence, gun.fire_cadence) =
                (Engine.Prefab(prefab.gameObject).GetComponent<Rigidbody>(), pooling, 100, 10, true, 1f);
            return gun;
        }
        artillery fresh = Gun("Shell", new Vector3(60f, 0f, 0f), false);
        Gun("Pooled shell", new Vector3(0f, 0f, 60f), true);
        Engine.Play(1);
        // After one second the piece at x 60 must face +x.
        Assert.True(fresh.transform.forward.x > 0.99f);
        GameObject first = GameObject.Find("Shell(Clone)"), pooled = GameObject.Find("Pooled shell(Clone)");
        Assert.True(first.GetComponent<AudioSource>().isPlaying);
        Vector3 v = first.GetComponent<Rigidbody>().velocity;
        // Shells must leave at 70 horizontally and play their start sound.
        Assert.Equal(70f, new Vector3(v.x, 0f, v.z).magnitude, 3);
        Engine.Play(3);
        // Without pooling, the first shell must be destroyed and a new one fired within 3 s. With
        // pooling, the same object must return.
        Assert.True(first == null && GameObject.Find("Shell(Clone)") != null);
        Assert.Same(pooled, GameObject.Find("Pooled shell(Clone)"));
        // At x 500 the player is beyond max_fire_dist 100, so no plain shell may remain after 3 s.
        c.player.transform.position = new Vector3(500f, 0f, 0f);
        Engine.Play(3);
        Assert.Null(GameObject.Find("Shell(Clone)"));
    }

    [Fact]
    public void HelicoptersFlyAtThePlayerAndTheShotOneFalls()
    {
        Build();
        Hold(c.player, Vector3.zero);
        c.stars.helicopter.SetActive(true);
        var heli = Chase.Node("Helicopter AI", null, new Vector3(100f, 30f, 100f));
        heli.AddComponent<NavMeshAgent>().speed = 40f;
        Chase.Body(heli, 2000f, new Vector3(4f, 3f, 8f)).isKinematic = true;
        // The helicopter agent moves at 40. After 5 s it must rest at (-5, 30, -5), and the stars
        // helicopter must be within 10..40 of the player.
        heli.AddComponent<helicopter_ai>().stopping_dist = 5f;
        Engine.Play(5);
        Assert.Equal(new Vector3(-5f, 30f, -5f), heli.transform.position);
        Assert.InRange(Gap(c.stars.helicopter.transform, c.player.transform), 10f, 40f);
        var shot = Chase.Node("Bullet", null, heli.transform.position);
        // A kinematic body tagged "Bullet" at the helicopter must bring it down to y 0 within 3 s.
        shot.tag = "Bullet";
        Chase.Body(shot, 1f, Vector3.one).isKinematic = true;
        Engine.Play(3);
        Assert.Equal(0f, heli.transform.position.y);
    }

    [Fact]
    public void RoadblockIsOnBetween100And200UnderThreeStars()
    {
        Build();
        Hold(c.player, Vector3.zero);
        var point = Chase.Part<barrage_point>("Roadblock", null, new Vector3(150f, 0f, 0f));
        point.chase_stars = c.stars.gameObject;
        Transform block = Chase.Node("Block", point.transform, point.transform.position, false).transform;
        // The block shows at 150 units, hides at 250, and stays hidden at 150 once stars_number is
        // 3.
        Engine.Play(1.4f);
        Assert.True(block.gameObject.activeSelf);
        point.transform.position = new Vector3(250f, 0f, 0f);
        Engine.Play(1.4f);
        Assert.False(block.gameObject.activeSelf);
        c.stars.stars_number = 3;
        point.transform.position = new Vector3(150f, 0f, 0f);
        Engine.Play(1.4f);
        Assert.False(block.gameObject.activeSelf);
    }

    [Fact]
    public void OfficerRunsOnlyAtASlowCarNearbyAndIsGoneOnReachingIt()
    {
        Build();
        Engine.Play(1);
        // The officer is placed 20 units ahead of a moving car, and its remainingDistance must
        // read 0. Once the car is stopped, the officer must be destroyed within 3 s.
        Vector3 ahead = c.player.transform.position + c.player.transform.forward * 20f;
        var officer = Chase.Node("Officer", null, ahead);
        officer.AddComponent<BoxCollider>();
        officer.AddComponent<NavMeshAgent>().speed = 10f;
        officer.AddComponent<get_the_car>();
        Engine.Step();
        Assert.Equal(0f, officer.GetComponent<NavMeshAgent>().remainingDistance);
        Hold(c.player, c.player.transform.position).velocity = Vector3.zero;
        Engine.Play(3);
        Assert.True(officer == null);
    }

    [Fact]
    public void TrafficLightCyclesGreenOrangeRedOrange()
    {
        var light = Chase.Part<light_traffic>("Traffic light");
        (light.time, light.orange_life) = (10, 3);
        (light.red_light, light.orange_light, light.green_light) = (Chase.Node("Red"), Chase.Node("Orange"), Chase.Node("Green"));
        // With time 10 and orange_life 3, the light is green at 0.1 s, orange at 7.1, red at 10.1,
        // orange at 17.1 and green at 20.1. Each green and red phase lasts 7 s and each orange 3
        // s.
        foreach (var (wait, red, orange, green) in new[] { (0.1f, false, false, true), (7f, false, true, false), (3f, true, false, false), (7f, false, true, false), (3f, false, false, true) })
        {
            Engine.Play(wait);
            Assert.Equal((red, orange, green), (light.red_light.activeSelf, light.orange_light.activeSelf, light.green_light.activeSelf));
        }
    }
}
