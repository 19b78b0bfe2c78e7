// Stand-in for the classes of Unity's Standard Assets that the scripts use: the follow camera,
// the free-look camera rig and the third-person character controls (switched on and off only).
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public float distance = 10f;
        public float height = 5f;

        void LateUpdate()
        {
            if (target) transform.position = target.position + new Vector3(0, height, -distance);
        }
    }
}

namespace UnityStandardAssets.Cameras
{
    public class FreeLookCam : MonoBehaviour
    {
        public Transform target { get; private set; }

        public void SetTarget(Transform newTransform) => target = newTransform;
    }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour { }

    public class ThirdPersonUserControl : MonoBehaviour { }
}
