/*
 * Draws a radius-2 wire sphere in gismo_color around this object in the Scene view.
 */
using UnityEngine;


public class gismo : MonoBehaviour
{
    public Color gismo_color;
    void OnDrawGizmos()
    {
        Gizmos.color = gismo_color;
        Gizmos.DrawWireSphere(transform.position, 2);
    }

}
