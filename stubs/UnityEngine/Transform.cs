// Stands in for the Unity engine: Transform. The hierarchy carries translation only: a world
// position is the parent's world position plus the local one; rotation and scale are the object's
// own and are not combined with the parent's.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Links each child both ways, mParent upward and the parent's children list downward, and
    /// Attach and Detach keep the two in step.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        private Transform mParent;

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 lPosition = position;
                if (mParent != null)
                    Detach();
                if (value != null)
                    Attach(value);
                position = lPosition;
                gameObject.RefreshActive();
            }
        }

        internal void Attach(Transform iParent)
        {
            mParent = iParent;
            iParent.children.Add(this);
        }

        internal void Detach()
        {
            mParent.children.Remove(this);
            mParent = null;
        }

        internal void CopyFrom(Transform iSource)
        {
            localPosition = iSource.localPosition;
            rotation = iSource.rotation;
            localScale = iSource.localScale;
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int iIndex)
        {
            return children[iIndex];
        }

        public int GetSiblingIndex()
        {
            // A root gives 0 here, whereas Unity gives its index among the scene's roots.
            return mParent == null ? 0 : mParent.children.IndexOf(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
