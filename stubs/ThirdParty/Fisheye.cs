// Stand-in for the Standard Assets image effect UnityStandardAssets.ImageEffects.Fisheye: src only switches it on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Fisheye : MonoBehaviour { }
}
