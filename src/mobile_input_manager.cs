/*
 * Turns touches into driving input for the player's VehicleController. A touch starting in the
 * left or right third of the screen steers, one in the middle third runs nitro, and lifting it
 * undoes that. Holding both sides reverses, and otherwise throttle stays at 0.8 forward.
 */
using UnityEngine;
using EVP;

public class mobile_input_manager : MonoBehaviour
{
    protected int alpha;
    Transform player;
    VehicleController vc;
    public bool left_press;
    public bool right_press;
    public bool nitro_on;
    int third;
    Turbo_manager tm;
    void Start()
    {
        // Screen width is read once, e.g. 1080 gives 360: left is below 360, right is above 720,
        // and middle is strictly between.
        third = Screen.width / 3;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        vc = player.GetComponent<VehicleController>();
        tm = player.GetComponent<Turbo_manager>();
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;

            foreach (Touch touch in touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    // Zones are judged separately where a touch begins and where it ends, so a
                    // finger that slides across zones releases a different zone than it pressed.
                    if (touch.position.x > (Screen.width - third))
                    {
                        vc.steerInput = 1;
                        right_press = true;
                    }
                    if (touch.position.x < (third))
                    {
                        left_press = true;
                        vc.steerInput = -1;
                    }
                    // A touch exactly on a boundary matches no zone.
                    if (touch.position.x > (third))
                    {
                        if (touch.position.x < (Screen.width - third))
                        {tm.start_nitro();}
                    }
                }
                if (touch.phase == TouchPhase.Ended)
                {
                    if (touch.position.x > (Screen.width - third))
                    {
                        vc.steerInput = 0;
                        right_press = false;
                    }
                    if (touch.position.x < (third))
                    {
                        left_press = false;
                        vc.steerInput = 0;
                    }
                    if (touch.position.x > (third))
                    {
                        if (touch.position.x < (Screen.width - third))
                        {tm.stop_nitro();}
                    }
                }
            }
        }
        // Both flags set means one touch on each side, so steering is cancelled and throttle goes
        // to full reverse.
        if (left_press && right_press)
        {
            vc.throttleInput = -1;
            vc.steerInput = 0;
        }
        else
        {
            vc.throttleInput = 0.8f;
        }
    }
}
