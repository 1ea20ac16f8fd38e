// Stand-in for the Standard Assets' SmoothFollow camera script, with the game's setTarget and
// setValues: keeps its camera behind and above the target, damping the turn and the height.
namespace UnityStandardAssets.Utility
{
    using UnityEngine;

    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        // distance behind the target on the ground plane, and height above it
        public float distance = 10.0f;
        public float height = 5.0f;
        public float rotationDamping;
        public float heightDamping;

        public void setTarget(Transform _target)
        {
            target = _target;
        }

        public void setValues(float _distance, float _height, float _rotationDamping, float _heightDamping)
        {
            distance = _distance;
            height = _height;
            rotationDamping = _rotationDamping;
            heightDamping = _heightDamping;
        }

        public void LateUpdate()
        {
            if (!target)
            {
                return;
            }

            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = Mathf.LerpAngle(transform.eulerAngles.y, wantedRotationAngle, rotationDamping * Time.deltaTime);
            float currentHeight = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);

            Quaternion currentRotation = Quaternion.Euler(0.0f, currentRotationAngle, 0.0f);

            Vector3 position = target.position - currentRotation * Vector3.forward * distance;
            position.y = currentHeight;
            transform.position = position;

            transform.rotation = Quaternion.LookRotation(target.position - transform.position);
        }
    }
}
