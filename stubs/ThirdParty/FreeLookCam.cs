// Stand-in for the Standard Assets camera rig UnityStandardAssets.Cameras.FreeLookCam (as the
// project's scripts use it): follows m_Target and, unless rot hands rotation to another script, turns
// by the look axes ("Mouse X", "Mouse Y", read through the on-screen controls' CnInputManager as the
// scripts read theirs): the rig's yaw m_LookAngle, and the tilt of its pivot (the camera's parent).
using CnControls;
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class FreeLookCam : MonoBehaviour
    {
        public Transform m_Target;
        public bool rot;
        public float m_LookAngle;
        [SerializeField] float m_MoveSpeed = 1f, m_TurnSpeed = 1.5f, m_TiltMax = 75f, m_TiltMin = 45f;
        float m_TiltAngle;
        Transform m_Pivot;

        void EngineUpdate()
        {
            if (m_Target) transform.position = Vector3.Lerp(transform.position, m_Target.position, Time.deltaTime * m_MoveSpeed);
            if (rot || Time.timeScale < float.Epsilon) return;
            m_LookAngle += CnInputManager.GetAxis("Mouse X") * m_TurnSpeed;
            m_TiltAngle = Mathf.Clamp(m_TiltAngle - CnInputManager.GetAxis("Mouse Y") * m_TurnSpeed, -m_TiltMin, m_TiltMax);
            transform.rotation = Quaternion.Euler(0f, m_LookAngle, 0f);
            if (!m_Pivot) m_Pivot = GetComponentInChildren<Camera>()?.transform.parent;
            if (m_Pivot && m_Pivot != transform) m_Pivot.localRotation = Quaternion.Euler(m_TiltAngle, 0f, 0f);
        }
    }
}
