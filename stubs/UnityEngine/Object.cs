// Stands in for the Unity engine: UnityEngine.Object, with Unity's rule that a destroyed object
// compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps Unity's rule that a destroyed object compares equal to null. Instantiate copies a
    /// hierarchy by pairing every original with its copy in one map, then repointing the copied
    /// fields, arrays and generic lists through that map.
    /// </summary>
    public class Object
    {
        internal bool destroyed = false;
        private string mName = string.Empty;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        public static bool operator ==(Object iA, Object iB)
        {
            bool lANull = ReferenceEquals(iA, null) || iA.destroyed;
            bool lBNull = ReferenceEquals(iB, null) || iB.destroyed;
            if (lANull || lBNull)
                return lANull && lBNull;
            return ReferenceEquals(iA, iB);
        }

        public static bool operator !=(Object iA, Object iB)
        {
            return !(iA == iB);
        }

        public override bool Equals(object iOther)
        {
            if (iOther is Object lOther)
                return this == lOther;
            return iOther == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies a GameObject (or the GameObject of a component) with its children and their
        /// components. References that lead inside the original point at the copies.
        /// </summary>
        public static T Instantiate<T>(T iOriginal, Vector3 iPosition, Quaternion iRotation) where T : Object
        {
            GameObject lSource = iOriginal as GameObject;
            if (lSource == null)
                lSource = ((Component)(Object)iOriginal).gameObject;

            Dictionary<Object, Object> lMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject lCopy = CloneHierarchy(lSource, null, lMap);
            foreach (Object lObject in lMap.Values)
            {
                if (lObject is Component lComponent && !(lComponent is Transform))
                    RemapFields(lComponent, lMap);
            }

            lCopy.name = lSource.name + "(Clone)";
            lCopy.transform.position = iPosition;
            lCopy.transform.rotation = iRotation;
            lCopy.RefreshActive();
            return (T)lMap[iOriginal];
        }

        private static GameObject CloneHierarchy(GameObject iSource, Transform iParent, Dictionary<Object, Object> iMap)
        {
            GameObject lCopy = new GameObject(iSource.name, iSource.activeSelf);
            iMap[iSource] = lCopy;
            iMap[iSource.transform] = lCopy.transform;
            lCopy.transform.CopyFrom(iSource.transform);
            if (iParent != null)
                lCopy.transform.Attach(iParent);

            foreach (Component lComponent in iSource.components)
            {
                if (lComponent is Transform)
                    continue;
                // MemberwiseClone copies every field, including private and unserialized ones,
                // whereas Unity's Instantiate copies only serialized fields and leaves the rest at
                // their initial values.
                Component lNew = (Component)lComponent.MemberwiseCopy();
                lNew.Reset(lCopy);
                lCopy.components.Add(lNew);
                iMap[lComponent] = lNew;
            }

            foreach (Transform lChild in iSource.transform.children)
                CloneHierarchy(lChild.gameObject, lCopy.transform, iMap);
            return lCopy;
        }

        private static void RemapFields(Component iComponent, Dictionary<Object, Object> iMap)
        {
            for (Type lType = iComponent.GetType(); lType != typeof(Component); lType = lType.BaseType)
            {
                foreach (FieldInfo lField in lType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object lValue = lField.GetValue(iComponent);
                    if (lValue is Object lObject)
                    {
                        if (iMap.TryGetValue(lObject, out Object lMapped))
                            lField.SetValue(iComponent, lMapped);
                    }
                    else if (lValue is Array lArray)
                    {
                        Array lNewArray = (Array)lArray.Clone();
                        for (int i = 0; i < lNewArray.Length; i++)
                            lNewArray.SetValue(Remap(lNewArray.GetValue(i), iMap), i);
                        lField.SetValue(iComponent, lNewArray);
                    }
                    else if (lValue is IList lList && lValue.GetType().IsGenericType)
                    {
                        IList lNewList = (IList)Activator.CreateInstance(lValue.GetType());
                        foreach (object lItem in lList)
                            lNewList.Add(Remap(lItem, iMap));
                        lField.SetValue(iComponent, lNewList);
                    }
                }
            }
        }

        private static object Remap(object iValue, Dictionary<Object, Object> iMap)
        {
            if (iValue is Object lObject && iMap.TryGetValue(lObject, out Object lMapped))
                return lMapped;
            return iValue;
        }

        internal object MemberwiseCopy()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Destroys at the end of the running frame, as Unity does; outside a frame at once.
        /// </summary>
        public static void Destroy(Object iObject)
        {
            if (ReferenceEquals(iObject, null))
                return;
            if (Host.inFrame)
                Host.pendingDestroy.Add(iObject);
            else
                DestroyImmediate(iObject);
        }

        /// <summary>
        /// A Transform falls to the last branch, where it is only marked destroyed and stays among
        /// its object's components; Unity instead refuses to destroy a Transform and logs an error.
        /// </summary>
        public static void DestroyImmediate(Object iObject)
        {
            if (ReferenceEquals(iObject, null) || iObject.destroyed)
                return;
            if (iObject is GameObject lGameObject)
                lGameObject.DestroyHierarchy();
            else if (iObject is Component lComponent && !(lComponent is Transform))
            {
                if (lComponent is MonoBehaviour lBehaviour)
                    lBehaviour.CallDisable();
                lComponent.gameObject.components.Remove(lComponent);
                lComponent.destroyed = true;
            }
            else
                iObject.destroyed = true;
        }

        /// <summary>
        /// There are no scenes to unload here, so every object already lives on.
        /// </summary>
        public static void DontDestroyOnLoad(Object iObject)
        {
        }

        /// <summary>
        /// The first component of type T on an active object of the scene.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject lGameObject in GameObject.all.ToArray())
            {
                if (lGameObject.activeInHierarchy)
                {
                    T lResult = lGameObject.GetComponent<T>();
                    if (lResult != null)
                        return lResult;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the bare name, whereas Unity's ToString adds the type in brackets after it.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
