using UnityEngine;

/// <summary>
/// The start: builds the chase scene, plays it on the engine stand-in with a player's touches (steer,
/// nitro, reverse), prints the HUD once a second and, when the car is busted or wrecked, the end screen.
/// The random numbers are seeded, so every run plays the same chase.
/// </summary>
public static class Program
{
    const float frame = 0.02f, play_time = 240f;

    public static void Main()
    {
        Engine.Reset();
        Engine.ScreenWidth(1280);
        Random.InitState(1);
        Chase chase = Chase.Build();
        int frames = (int)(play_time / frame);
        for (int n = 0; n < frames; n++)
        {
            Touch(n);
            Engine.Step(frame);
            if (n % 50 == 0) Hud(chase, n * frame);
            if (chase.manager.is_busted || chase.manager.is_wrecked)
            {
                Engine.Play(1f, frame);
                Hud(chase, (n + 50) * frame);
                End(chase);
                return;
            }
        }
        System.Console.WriteLine("Play time over after " + play_time + " s.");
    }

    /// <summary>A player's thumbs, in a cycle of 20 s: the right one holds the right side; the left one runs nitro (the
    /// middle) for 1 s twice, then holds the left side for 6 s, which reverses.</summary>
    static void Touch(int n)
    {
        if (n == 0) Engine.Touch(0, Screen.width - 100, 300);
        switch (n % 1000)
        {
            case 200: case 450: Engine.Touch(1, Screen.width / 2, 300); break;
            case 250: case 500: case 999: Engine.Untouch(1); break;
            case 700: Engine.Touch(1, 100, 300); break;
        }
    }

    static void Hud(Chase c, float seconds)
    {
        System.Console.WriteLine($"{seconds,5:0}s  speed {c.speed_text.text,3} km/h  gear {c.gear_text.text}  drift {(c.drift_text.gameObject.activeSelf ? c.drift_text.text : "-"),-14}"
            + $"  nitro {c.nitro.fillAmount:0.00}  armor {c.armor.fillAmount:0.00}  money {c.money_text.text,-11}  stars {c.stars.stars_number}");
    }

    static void End(Chase c)
    {
        System.Console.WriteLine();
        System.Console.WriteLine(c.ending_text.text);
        System.Console.WriteLine("Time        " + c.time_money.text);
        System.Console.WriteLine("Drift       " + c.drift_money.text + "  (" + c.drift_counter.text + ")");
        System.Console.WriteLine("Casualties  " + c.casualties_money.text + "  (" + c.casualties.text + ")");
        System.Console.WriteLine("Total       " + c.total_money.text);
    }
}
