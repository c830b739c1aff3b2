using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests
{
    public TrafficTests() { Engine.Reset(); }

    static T Make<T>(string name, Vector3 at, Transform parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = at;
        return go.AddComponent<T>();
    }

    [Fact]
    public void TrafficCarStopsWhileSomethingIsInItsStopTrigger()
    {
        Make<BoxCollider>("player", new Vector3(0, 0, -50)).tag = "Player";
        var model = new GameObject("model");
        Make<BoxCollider>("body", Vector3.zero, model.transform).size = new Vector3(2, 1, 4);
        Engine.Prefab(model);
        var car = Make<TRAFFIC_lerp>("car", Vector3.zero);
        car.gameObject.AddComponent<Rigidbody>();
        car.wayPoints = new[] { new GameObject("a") { transform = { position = new Vector3(0, 0, 100) } }, new GameObject("b") };
        car.traffic_cars_prefabs = Enumerable.Repeat(model, 13).ToArray();
        car.distance = 2; car.draw_dst = 300; car.rotation_speed = 1;
        var trigger = Make<BoxCollider>("stop", new Vector3(0, 0, 4), car.transform);
        trigger.isTrigger = true;
        car.stop_trigger_collider = trigger.gameObject;
        trigger.gameObject.AddComponent<stop_car_traffic>();
        var other = Make<BoxCollider>("other", new Vector3(0, 0, 50));
        other.tag = "traffic_car";
        other.gameObject.AddComponent<Rigidbody>().isKinematic = true;

        Engine.Play(1);
        float z = car.transform.position.z;
        Assert.True(z > 4);
        other.transform.position = car.transform.position + new Vector3(0, 0, 4);
        Engine.Play(1);
        Assert.True(trigger.GetComponent<stop_car_traffic>().stop);
        z = car.transform.position.z;
        Engine.Play(1);
        Assert.Equal(z, car.transform.position.z, 2);
        other.transform.position = new Vector3(50, 0, 0);
        Engine.Play(1);
        Assert.False(trigger.GetComponent<stop_car_traffic>().stop);
        Assert.True(car.transform.position.z > z + 3);
        Assert.Empty(Engine.errors);
    }
}
