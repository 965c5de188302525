// Stand-in for the Standard Assets camera rig UnityStandardAssets.Cameras.FreeLookCam (as the
// project's scripts use it): follows m_Target and, unless rot hands rotation to another script, turns to m_LookAngle.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class FreeLookCam : MonoBehaviour
    {
        public Transform m_Target;
        public bool rot;
        public float m_LookAngle;
        [SerializeField] float m_MoveSpeed = 1f;

        void EngineUpdate()
        {
            if (m_Target) transform.position = Vector3.Lerp(transform.position, m_Target.position, Time.deltaTime * m_MoveSpeed);
            if (!rot) transform.rotation = Quaternion.Euler(0f, m_LookAngle, 0f);
        }
    }
}
