using UnityEngine;
using Xunit;

public class GunTests
{
    public GunTests() { Engine.Reset(); }

    [Fact]
    public void RightButtonShowsTheGunLeftFiresThenItReloads()
    {
        var bullet = new GameObject("bullet").AddComponent<Rigidbody>();
        bullet.useGravity = false;
        Engine.Prefab(bullet.gameObject);
        var manager = new GameObject("fire").AddComponent<FIRE_MANAGER>();
        manager.gun_canvas = new GameObject("canvas");
        manager.guns = new GameObject[2];
        manager.gun_img = new GameObject[2];
        for (int n = 0; n < 2; n++)
        {
            var gun = new GameObject("gun" + n).AddComponent<player_gun>();
            gun.bullet = bullet; gun.bullet_speed = 100; gun.reload_time = 1;
            manager.guns[n] = gun.gameObject;
            manager.gun_img[n] = new GameObject("img" + n);
            gun.gameObject.SetActive(false);
            manager.gun_img[n].SetActive(false);
        }
        manager.gun_canvas.SetActive(false);
        var first = manager.guns[0].GetComponent<player_gun>();

        Engine.Mouse(1, true);
        Engine.Step();
        Assert.True(manager.guns[0].activeSelf && manager.gun_img[0].activeSelf && manager.gun_canvas.activeSelf);
        Engine.Mouse(0, true);
        Engine.Step();
        var shot = GameObject.Find("bullet(Clone)").GetComponent<Rigidbody>();
        Assert.Equal(100, shot.velocity.z, 3);
        Assert.True(first.is_reloading && !first.can_fire);
        Engine.Mouse(0, false);
        Engine.Play(1.1f);
        Assert.True(first.can_fire && !first.is_reloading);

        Engine.Mouse(1, false);
        Engine.Step();
        Assert.False(manager.guns[0].activeSelf);
        Engine.Axis("Mouse ScrollWheel", 0.1f);
        Engine.Step();
        Engine.Mouse(1, true);
        Engine.Step();
        Assert.Equal(1, manager.i);
        Assert.True(manager.guns[1].activeSelf);
        Assert.Empty(Engine.errors);
    }
}
