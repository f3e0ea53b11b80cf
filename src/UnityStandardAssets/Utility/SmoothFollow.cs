/*
 * Keeps the camera behind and above a target, easing its yaw and its height separately toward the
 * target's values on each late update. It does nothing while no target is assigned.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
        [SerializeField]
        private Transform target;
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;

        // The distance in the x-z plane to the target
        [SerializeField]
        private float distance = 10f;
        // the height we want the camera to be above the target
        [SerializeField]
        private float height = 5f;


        private void Start()
        { 

        }
        /// <summary>
        /// LateUpdate runs after every Update of the frame, so the camera uses the target's
        /// position after those updates.
        /// </summary>
        private void LateUpdate()
        {
            if (!target)
            {
                return;
            }
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle =   transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping* Time.deltaTime);

            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            transform.position = target.position;
            // This steps back distance units along the eased yaw. At yaw 0 and distance 10, the
            // camera sits 10 units behind the target on the -z side.
            transform.position -= currentRotation * Vector3.forward * distance;
            transform.position = new Vector3(transform.position.x,currentHeight, transform.position.z);
            transform.LookAt (target);
        }
    }
}
