/*
 * Places the object at a random point and flies it toward a spot 5 units behind its scene position
 * on z. The intro scene reloads every 10 seconds.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine;


public class intro_anim : MonoBehaviour
{
    public Vector3 st_pos;
    public Vector3 aw_pos;
    int x;
    int y;
    int z;

    void Awake()
    {
        aw_pos = transform.position;
        aw_pos = new Vector3(aw_pos.x,aw_pos.y,aw_pos.z-5);
    }
    void Start()
    {
        // Integer Random.Range excludes its maximum, so each axis lands on 50 to 99.
        x = Random.Range(50,100);
        y = Random.Range(50,100);
        z = Random.Range(50,100);
        st_pos = new Vector3(x, y, z);
        transform.position = st_pos;
        StartCoroutine(loop());
    }

    void FixedUpdate()
    {
        if (Vector3.Distance(transform.position, aw_pos) >= 0.5f ) {
            // Moves one unit per physics step along the current facing before turning to the
            // target, and stops within 0.5 units.
            transform.Translate(Vector3.forward);
            transform.LookAt(aw_pos);
        }
    }

    IEnumerator loop()
    {
        while (this.enabled) {
            yield return new WaitForSeconds(10);
            SceneManager.LoadScene("INTRO_ANIM");
        } 
    }
}
