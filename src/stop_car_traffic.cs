using UnityEngine;

/// <summary>
/// Trigger in front of a traffic car. stop is true while a traffic car or the player is inside it.
/// </summary>
public class stop_car_traffic : MonoBehaviour
{
    public bool stop;
    int inside;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "traffic_car" || other.gameObject.tag == "Player")
        {
            inside++;
            stop = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "traffic_car" || other.gameObject.tag == "Player")
        {
            inside--;
            stop = inside > 0;
        }
    }
}
