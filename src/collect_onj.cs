using UnityEngine;

public class collect_onj : MonoBehaviour
{
    Transform player;
    float distance;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        distance = Vector3.Distance(player.position, transform.position);

        if (distance < 10f)
        {
            transform.parent.GetComponent<bonus_manager>().do_reward = true;
        }
    }
}
