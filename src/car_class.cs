/*
 * Keeps a car's purchase state in PlayerPrefs under a key built from its sibling index, such as
 * "2_purchased". A car marked purchased in the scene always writes 1; otherwise the saved value
 * decides, and a missing key reads as 0 (not purchased). The resolved state is then written back.
 */
using UnityEngine;

public class car_class : MonoBehaviour
{
    public bool is_purchased;
    public float price;
    public short x;
    public string name;

    // Start is called before the first frame update
    void Start()
    {
        name = transform.GetSiblingIndex() + "_purchased";
        if (is_purchased)
        {
            x = 1;
        }
        else
        {
            int value = PlayerPrefs.GetInt(name);
            if (value == 1)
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
        PlayerPrefs.SetInt(name, x);
    }
}
