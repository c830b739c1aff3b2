/*
 * Every 2 seconds, shows or hides this point's first child based on the player's distance, as long
 * as the chase level in chase_stars is below 3.
 */
using UnityEngine;

public class barrage_point : MonoBehaviour
{
    public GameObject chase_stars;
    Transform player;
    public float distance;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        StartCoroutine(counter());
    }

    System.Collections.IEnumerator counter()
    {
        while (enabled)
        {
            yield return new WaitForSeconds(2f);

            distance = Vector3.Distance(player.position, transform.position);

            // Between 100 and 200 units away the child is turned on, beyond 200 it is turned off,
            // and at 100 or closer it keeps whatever state it had.
            if (distance > 100f && distance < 200 && chase_stars.GetComponent<chase_stars>().stars_number < 3)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }

            if (distance > 200f && chase_stars.GetComponent<chase_stars>().stars_number < 3)
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }
}
