// Stand-in for the Unity engine (UnityEngine): Transform, local position/rotation/scale composed through the parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] Vector3 localPos;
        [NonSerialized] Quaternion localRot = Quaternion.identity;
        [NonSerialized] Vector3 localScl = Vector3.one;
        [NonSerialized] Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Link(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScl = p is null ? scale : Div(scale, p.lossyScale);
            }
            Engine.ActiveChanged(gameObject, wasActive);
        }
        internal void Link(Transform p)
        {
            if (!(parentT is null)) parentT.children.Remove(this);
            parentT = p;
            if (!(p is null)) p.children.Add(this);
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = Normalized(value); } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get { return parentT is null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT is null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT is null ? localRot : parentT.rotation * localRot; }
            set { localRot = Normalized(parentT is null ? value : Quaternion.Inverse(parentT.rotation) * Normalized(value)); }
        }
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }
        /// <summary>
        /// A plain per-axis product of the parents' local scales that ignores their rotations;
        /// Unity derives its value from the world matrix, so the two differ under rotated,
        /// non-uniformly scaled parents.
        /// </summary>
        public Vector3 lossyScale { get { return parentT is null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localRot * Vector3.Scale(localScl, p) + localPos;
            return parentT is null ? q : parentT.TransformPoint(q);
        }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(parentT is null)) p = parentT.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(localRot) * (p - localPos), localScl);
        }

        // Like Unity's Space.Self: along the object's own axes.
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
        public void Rotate(Vector3 eulers) { localRotation = localRot * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index)
        {
            // Unity throws UnityException with this message, not ArgumentOutOfRangeException, so a
            // catch written for one type does not catch the other.
            if (index < 0 || index >= children.Count) throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
            return children[index];
        }
        public int GetSiblingIndex()
        {
            if (!(parentT is null)) return parentT.children.IndexOf(this);
            int i = 0;
            foreach (var go in Engine.objects)
            {
                if (ReferenceEquals(go, gameObject)) return i;
                if (go.transform.parentT is null) i++;
            }
            return 0;
        }
        // A child by name, or a "child/grandchild" path; inactive children too.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children)
                    if (c.name == part) { next = c; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }

        // Like Unity's: walks the children by index.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++)
                yield return children[i];
        }

        static Quaternion Normalized(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n < 1e-6f ? Quaternion.identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
        static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}
