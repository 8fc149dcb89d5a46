// Stand-in for ARCore's HelloAR controller (GoogleARCore.HelloAR): the phone's AR device can't be
// had here, so the host sets the height of the floor plane it found; 0 until one is found.
namespace GoogleARCore.HelloAR
{
    public class HelloARController : UnityEngine.MonoBehaviour
    {
        public float floorHeight;
    }
}
