// Stand-in of Unity's Transform: a hierarchy of local positions, rotations and scales, with
// Unity's conventions for world values, euler angles, LookAt, Rotate and Translate.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        Quaternion rotationInParent = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Set rotations are normalized, as the spawn code hands in unnormalized quaternions.
        public Quaternion localRotation
        {
            get { return rotationInParent; }
            set { rotationInParent = value.Normalized(); }
        }

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? rotationInParent : parentTransform.rotation * rotationInParent; }
            set { localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value.Normalized(); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.EulerAngles(); }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 0)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }

        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
            {
                localRotation = rotationInParent * Quaternion.Euler(x, y, z);
            }
            else
            {
                rotation = Quaternion.Euler(x, y, z) * rotation;
            }
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + rotationInParent * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = rotationInParent.Inverse() * ((parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Unscale(v.x, localScale.x), Unscale(v.y, localScale.y), Unscale(v.z, localScale.z));
        }

        static float Unscale(float v, float scale) { return scale == 0 ? 0 : v / scale; }
    }
}
