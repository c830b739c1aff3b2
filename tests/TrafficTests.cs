/*
 * Drives five traffic scripts (TRAFFIC_lerp with stop_car_traffic, car_traffic, car_traffic_lerp,
 * car_traffic_phy and car_racing_phy) through the chase scene without its police. Each test parks
 * the player far off, gives its car a short route from Points and the shared Models, then advances
 * the engine with Step or Play. Traffic is faked with a box tagged traffic_car placed ahead of the
 * car and later moved 50 units aside. Moving the player near or far checks showing, hiding, hits
 * and resets.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class TrafficTests : Scene
{
    /// <summary>The 13 model prefabs a traffic car picks from: a body with its box collider.</summary>
    static GameObject[] Models()
    {
        var model = new GameObject("Model");
        Chase.Part<BoxCollider>("Body", model.transform).size = new Vector3(2f, 1.5f, 4f);
        // One prefab repeated 13 times, so whichever index a car picks gives the same 2 by 1.5 by
        // 4 body.
        return Enumerable.Repeat(Engine.Prefab(model), 13).ToArray();
    }

    /// <summary>
    /// Reads the arguments as x,z pairs at y 0; Points(0f, 30f, 0f, 0f) gives (0,0,30) then
    /// (0,0,0), and an odd last value is dropped by the integer division.
    /// </summary>
    static Transform[] Points(params float[] xz) =>
        Enumerable.Range(0, xz.Length / 2).Select(i => Chase.Node("Point " + i, null, new Vector3(xz[2 * i], 0f, xz[2 * i + 1])).transform).ToArray();

    static Collider TrafficCarAt(Vector3 at)
    {
        var other = Chase.Part<BoxCollider>("Other traffic car", null, at);
        // The tag is the only thing separating this box from the scene's other colliders.
        other.tag = "traffic_car";
        return other;
    }

    [Fact]
    public void TrafficCarDrivesItsLoopStopsForWhatIsInItsTriggerAndHidesFarAway()
    {
        Build();
        Hold(c.player, new Vector3(0f, 0f, -100f));
        var car = Chase.Part<TRAFFIC_lerp>("Traffic car");
        car.gameObject.AddComponent<Rigidbody>();
        (car.wayPoints, car.traffic_cars_prefabs) = (Points(0f, 30f, 0f, 0f).Select(t => t.gameObject).ToArray(), Models());
        (car.distance, car.draw_dst, car.rotation_speed) = (2f, 50f, 5f);
        var trigger = Chase.Part<BoxCollider>("Stop trigger", car.transform, new Vector3(0f, 0f, 4f));
        trigger.isTrigger = true;
        car.stop_trigger_collider = trigger.gameObject;
        var stop = trigger.gameObject.AddComponent<stop_car_traffic>();
        Engine.Step();
        // The player is 100 units off and draw_dst is 50, so the second child starts hidden;
        // moving the player to (20,0,0) later is expected to show it.
        Assert.False(car.transform.GetChild(1).gameObject.activeSelf);
        // The trigger sits 4 ahead of the car and spans to about z 4.5 from its centre; a box at z
        // 7 overlaps it.
        Collider other = TrafficCarAt(new Vector3(0f, 0f, 7f));
        Engine.Play(1);
        float z = car.transform.position.z;
        Assert.True(stop.stop && z > 0.5f);
        Engine.Play(1);
        // Stopped means no movement at all, checked to three decimals over a whole second.
        Assert.Equal(z, car.transform.position.z, 3);
        other.transform.position = new Vector3(50f, 0f, 0f);
        Engine.Play(3);
        Assert.True(!stop.stop && car.currentPoint == 1);
        c.player.transform.position = new Vector3(20f, 0f, 0f);
        Engine.Play(4);
        Assert.Equal(0, car.currentPoint);
        Assert.True(car.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void NavigatingCarFollowsItsPointsStopsBehindTrafficAndGoesAfterAHit()
    {
        Build();
        Hold(c.player, new Vector3(0f, 0f, -100f));
        var car = Chase.Node("Navigating car");
        car.AddComponent<Rigidbody>().isKinematic = true;
        car.AddComponent<NavMeshAgent>().speed = 10f;
        var nav = car.AddComponent<car_traffic>();
        (nav.points, nav.traffic_cars_prefabs, nav.pos_stabilizer) = (Points(0f, 20f, 20f, 20f), Models(), Vector3.zero);
        // With speed 10 the agent has passed point 0 at z 20 by 1.5 seconds and aims at point 1.
        Engine.Play(1.5f);
        Assert.Equal(nav.points[1].position, car.GetComponent<NavMeshAgent>().destination);
        Vector3 at = car.transform.position;
        Collider other = TrafficCarAt(at + car.transform.forward * 4f);
        Engine.Play(0.5f);
        Assert.Equal(at, car.transform.position);
        other.transform.position = new Vector3(50f, 0f, 0f);
        Engine.Play(3);
        Assert.NotEqual(at, car.transform.position);
        // Putting the player on the car counts as a hit: the agent is turned off and the car is
        // left to physics.
        c.player.transform.position = car.transform.position;
        Engine.Step();
        Assert.False(car.GetComponent<NavMeshAgent>().enabled);
        c.player.transform.position = new Vector3(0f, 0f, -300f);
        Engine.Step();
        // Destroyed Unity objects compare equal to null, so this checks the far player removed the
        // car.
        Assert.True(car == null);
    }

    [Fact]
    public void LerpCarDrivesItsPointLoopAndWaitsBehindTraffic()
    {
        Build();
        Hold(c.player, new Vector3(0f, 0f, -300f));
        var car = Chase.Part<car_traffic_lerp>("Lerp car");
        (car.points, car.traffic_cars_prefabs, car.speed) = (Points(0f, 0f, 0f, 20f, 20f, 20f), Models(), 5f);
        Engine.Play(1);
        // The expected z is pinned to three decimals for one second at speed 5.
        Assert.Equal(7.45f, car.transform.position.z, 3);
        Assert.False(car.transform.GetChild(0).gameObject.activeSelf);
        Engine.Play(4);
        // On the loop (0,0), (0,20), (20,20), facing negative z means the car is on its leg back
        // to the start.
        Assert.True(car.transform.forward.z < 0f);
        Vector3 at = car.transform.position;
        Collider other = TrafficCarAt(at + car.transform.forward * 4f);
        Engine.Play(1);
        // Waiting drops speed to zero and holds the position exactly.
        Assert.Equal((0f, at), (car.speed, car.transform.position));
        other.transform.position = new Vector3(50f, 0f, 0f);
        Engine.Play(2.1f);
        Assert.Equal(5f, car.speed);
    }

    [Fact]
    public void PhysicsCarAndRacerDriveTheirPointsTheTouchedOneBrakesAndResets()
    {
        Build();
        Hold(c.player, new Vector3(0f, 0f, -100f));
        var car = Chase.Node("Physics car");
        Chase.Body(car, 1000f, new Vector3(2f, 1.5f, 4f));
        var vc = car.AddComponent<VehicleController>();
        var phy = car.AddComponent<car_traffic_phy>();
        (phy.points, phy.cs, phy.rot_speed) = (Points(0f, 40f, 40f, 40f), c.stars, 2f);
        // Created with a false flag; after two seconds the script is expected to have made it
        // active.
        phy.car_list = new[] { Chase.Node("Body", car.transform, default, false) };
        var mesh = phy.car_list[0].AddComponent<MeshRenderer>();
        var racer = Chase.Node("Racer", null, new Vector3(50f, 0f, 0f));
        Chase.Body(racer, 1000f, new Vector3(2f, 1.5f, 4f));
        var race = racer.AddComponent<car_racing_phy>();
        (race.points, race.rot_speed) = (Points(50f, 30f, 50f, -60f), 2f);
        var racing = racer.AddComponent<VehicleController>();
        Engine.Play(2);
        Assert.True(car.transform.position.z > 5f && vc.throttleInput == 1f && mesh.enabled && phy.car_list[0].activeSelf);
        Assert.True(racing.throttleInput == 1f && racer.transform.forward.z < 0f);
        // A barrier at the car's own position touches it.
        Chase.Part<BoxCollider>("Barrier", null, car.transform.position);
        Engine.Step();
        Assert.Equal((1f, 0f), (vc.brakeInput, vc.throttleInput));
        c.player.transform.position = new Vector3(0f, 0f, -400f);
        Engine.Play(1.4f);
        // With the player 400 away the touched car hides, clears touched and goes back near its
        // first point.
        Assert.True(!mesh.enabled && !phy.touched && car.transform.position.z < 10f);
        // Three stars are expected to switch the physics car's script off.
        c.stars.stars_number = 3;
        Engine.Step();
        Assert.False(phy.enabled);
    }
}
