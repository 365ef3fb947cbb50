// Stand-in for Unity's Transform and RectTransform: world and local positions under a parent,
// rotation about z only, localScale. Not Unity's code; just what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // Rotation about z under the parent, in degrees
        internal float angle;
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        float worldAngle => angle + (parentTransform == null ? 0 : parentTransform.worldAngle);

        public Vector3 position
        {
            // The parent's localScale is ignored here, unlike Unity, which scales child offsets.
            get => parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.worldAngle);
            set => localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.worldAngle);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, worldAngle);
            set => angle = value.angle - (parentTransform == null ? 0 : parentTransform.worldAngle);
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.Find(c => c.name == name);

        // Moves along the object's own rotated axes.
        public void Translate(Vector3 translation) => position += Turn(translation, worldAngle);
        /// <summary>
        /// Only eulers.z is used; Unity also turns about x and y.
        /// </summary>
        public void Rotate(Vector3 eulers) => angle += eulers.z;

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public class RectTransform : Transform
    {
    }
}
