// Stands in for the Unity engine: GameObject, with the message cycle that Unity runs when an object
// is switched on or off (Awake, OnEnable, OnDisable).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();

        internal List<Component> components = new List<Component>();
        private bool mActiveSelf = true;
        private bool mWasActive = false;
        private Transform mTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string iName) : this(iName, true)
        {
        }

        internal GameObject(string iName, bool iActive)
        {
            name = iName;
            mActiveSelf = iActive;
            mTransform = new Transform();
            mTransform.Reset(this);
            components.Add(mTransform);
            all.Add(this);
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!mActiveSelf || destroyed)
                    return false;
                Transform lParent = mTransform.parent;
                return lParent == null || lParent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool iValue)
        {
            mActiveSelf = iValue;
            RefreshActive();
        }

        /// <summary>
        /// Sends Awake and OnEnable, or OnDisable, to every object below this one whose state in the
        /// hierarchy has changed.
        /// </summary>
        internal void RefreshActive()
        {
            bool lActive = activeInHierarchy;
            if (lActive != mWasActive)
            {
                mWasActive = lActive;
                foreach (Component lComponent in components.ToArray())
                {
                    if (lComponent is MonoBehaviour lBehaviour && !lBehaviour.destroyed)
                    {
                        if (lActive)
                            lBehaviour.CallAwakeAndEnable();
                        else
                            lBehaviour.CallDisable();
                    }
                }
            }
            foreach (Transform lChild in mTransform.children.ToArray())
                lChild.gameObject.RefreshActive();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T lComponent = new T();
            lComponent.Reset(this);
            components.Add(lComponent);
            if (activeInHierarchy && lComponent is MonoBehaviour lBehaviour)
                lBehaviour.CallAwakeAndEnable();
            return lComponent;
        }

        public T GetComponent<T>()
        {
            foreach (Component lComponent in components)
            {
                if (lComponent is T lResult)
                    return lResult;
            }
            return default(T);
        }

        /// <summary>
        /// This object's and its children's components; inactive children are left out unless
        /// iIncludeInactive is set.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool iIncludeInactive = false)
        {
            List<T> lResults = new List<T>();
            Collect(lResults, iIncludeInactive);
            return lResults.ToArray();
        }

        private void Collect<T>(List<T> iResults, bool iIncludeInactive)
        {
            foreach (Component lComponent in components)
            {
                if (lComponent is T lResult)
                    iResults.Add(lResult);
            }
            foreach (Transform lChild in mTransform.children)
            {
                if (iIncludeInactive || lChild.gameObject.activeSelf)
                    lChild.gameObject.Collect(iResults, iIncludeInactive);
            }
        }

        internal void DestroyHierarchy()
        {
            if (mTransform.parent != null)
                mTransform.Detach();
            DestroyTree();
        }

        /// <summary>
        /// Sends OnDisable but never OnDestroy, unlike Unity, which calls OnDestroy on each script
        /// of a destroyed object that had awoken.
        /// </summary>
        private void DestroyTree()
        {
            foreach (Component lComponent in components)
            {
                if (lComponent is MonoBehaviour lBehaviour)
                    lBehaviour.CallDisable();
            }
            foreach (Transform lChild in mTransform.children.ToArray())
                lChild.gameObject.DestroyTree();
            foreach (Component lComponent in components)
                lComponent.destroyed = true;
            destroyed = true;
            all.Remove(this);
        }
    }
}
