// Stand-in for the Unity engine (UnityEngine): the object tree, positions, scales and the rotation
// about z (the only one a 2D game turns), composed from parent to child.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal float angle;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A direct child by name, inactive ones included.</summary>
        public Transform Find(string name)
        {
            foreach (Transform child in children)
                if (child.gameObject.Alive && child.name == name) return child;
            return null;
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        internal float worldAngle { get { return parentTransform == null ? angle : parentTransform.worldAngle + angle; } }

        internal Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return localScale;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + Rotated(new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z), angle);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 p = (parentTransform == null ? world : parentTransform.InverseTransformPoint(world)) - localPosition;
            p = Rotated(p, -angle);
            return new Vector3(Unscale(p.x, localScale.x), Unscale(p.y, localScale.y), Unscale(p.z, localScale.z));
        }

        private static float Unscale(float v, float s) { return s == 0 ? v : v / s; }

        private static Vector3 Rotated(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }

        /// <summary>Keeps the world position, rotation and scale, as Unity's SetParent does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            float worldRotation = worldAngle;
            Vector3 scale = lossyScale;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Loop.Roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                Vector3 p = newParent.lossyScale;
                localScale = new Vector3(Unscale(scale.x, p.x), Unscale(scale.y, p.y), Unscale(scale.z, p.z));
            }
            else Loop.Roots.Add(gameObject);
            angle = worldRotation - (newParent == null ? 0 : newParent.worldAngle);
            position = world;
        }

        public void Rotate(Vector3 eulers) { angle += eulers.z; }
    }
}
