/*
 * Destroys its game object m_TimeOut seconds after waking. If asked, it first detaches the
 * children so they survive.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField]
        private bool m_DetachChildren;
        [SerializeField]
        private float m_TimeOut = 1.0f;

        private void Awake()
        {
            // Invoke looks the method up by its name string, so renaming DestroyNow would stop the
            // call.
            Invoke("DestroyNow", m_TimeOut);
        }

        private void DestroyNow()
        {
            if (m_DetachChildren)
            {
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}
