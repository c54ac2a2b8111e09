// Stand-in for Unity Standard Assets' SmoothFollow camera script: each LateUpdate eases the
// camera toward distance behind and height above its target, and looks at it when isLookAt.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public float distance = 10f;
        public float height = 5f;
        public float rotationDamping = 3f;
        public float heightDamping = 2f;
        public float distanceDamping = 2f;
        public bool isLookAt;
        float currentDistance;

        void LateUpdate()
        {
            if (!target) return;
            currentDistance += (distance - currentDistance) * Mathf.Clamp01(distanceDamping * Time.deltaTime);
            Vector3 wanted = target.position - target.forward * currentDistance + Vector3.up * height;
            Vector3 p = transform.position;
            float side = Mathf.Clamp01(rotationDamping * Time.deltaTime), up = Mathf.Clamp01(heightDamping * Time.deltaTime);
            transform.position = new Vector3(p.x + (wanted.x - p.x) * side, p.y + (wanted.y - p.y) * up, p.z + (wanted.z - p.z) * side);
            if (isLookAt) transform.LookAt(target);
        }
    }
}
