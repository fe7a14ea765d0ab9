// Stand-in for Cinemachine, not the real thing: after the frame's Updates the virtual camera's
// object moves to the followed transform's x and y, its z kept.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;

        void LateUpdate()
        {
            if (Follow != null)
                transform.position = new Vector3(Follow.position.x, Follow.position.y, transform.position.z);
        }
    }
}
