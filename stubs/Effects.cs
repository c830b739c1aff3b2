// Stand-in for the camera-shake package (Reaktion.JitterMotion) and the standard image effects
// (UnityStandardAssets.ImageEffects.EdgeDetection and Blur): plain components that the scripts switch on
// and off and set; nothing is drawn here.
using UnityEngine;

namespace Reaktion
{
    public class JitterMotion : MonoBehaviour { }
}

namespace UnityStandardAssets.ImageEffects
{
    public class EdgeDetection : MonoBehaviour
    {
        public Color edgesOnlyBgColor = Color.white;
    }

    public class Blur : MonoBehaviour
    {
        public int iterations = 3;
    }
}
