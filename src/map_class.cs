/*
 * Decides at start whether a shop map is owned and stores the answer as 0 or 1 in PlayerPrefs
 * under a key built from its sibling index.
 */
using UnityEngine;


public class map_class : MonoBehaviour
{
    public bool is_purchased;
    public float price;
    public short x;
    public string name;

    void Start()
    {   name= transform.GetSiblingIndex()+ "_map_purchased";    
        if (is_purchased)
        {
            x = 1;
        }
        else {
            int v = PlayerPrefs.GetInt(name);
            if (v == 1)
            {
                is_purchased = true;
                x = 1;
            }
            else
            {
                is_purchased = false;
                x = 0;
            }
        }               
        // Writing back makes an inspector-set purchase persist.
        PlayerPrefs.SetInt(name, x);       
    }

}
