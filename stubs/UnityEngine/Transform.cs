// Stand-in for the Unity engine: Transform and RectTransform. Each transform keeps its place
// relative to its parent, so moving a parent moves its children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyLocal(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Private in this stub; in Unity, lossyScale is a public read-only property.
        /// </summary>
        Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform == null ? value : Vector3.Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        /// <summary>
        /// Setting the parent keeps the world position, rotation and scale.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                bool inScene = gameObject.inScene;
                if (parentTransform == null) EngineLoop.roots.Remove(gameObject);
                else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else if (inScene) EngineLoop.roots.Add(gameObject);
                position = pos;
                rotation = rot;
                localScale = value == null ? scale : Vector3.Divide(scale, value.lossyScale);
                gameObject.AwakeAll();
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
