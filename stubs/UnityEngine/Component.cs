// Stands in for the Unity engine: Component, Behaviour and MonoBehaviour, with the messages that
// Unity sends to scripts and the coroutines that it resumes once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject mGameObject;

        internal virtual void Reset(GameObject iGameObject)
        {
            mGameObject = iGameObject;
        }

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool iIncludeInactive = false)
        {
            return mGameObject.GetComponentsInChildren<T>(iIncludeInactive);
        }
    }

    public class Behaviour : Component
    {
        private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                mEnabled = value;
                if (this is MonoBehaviour lBehaviour)
                {
                    if (value)
                        lBehaviour.CallEnable();
                    else
                        lBehaviour.CallDisable();
                }
            }
        }
    }

    public class Coroutine
    {
        internal Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int stepFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        private static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken;
        internal bool started;
        internal bool enableSent;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void Reset(GameObject iGameObject)
        {
            base.Reset(iGameObject);
            awoken = false;
            started = false;
            enableSent = false;
            coroutines = new List<Coroutine>();
        }

        /// <summary>
        /// Calls the script's own message of that name, public or not, when it has one.
        /// </summary>
        internal void Send(string iMessage)
        {
            (Type, string) lKey = (GetType(), iMessage);
            if (!messages.TryGetValue(lKey, out MethodInfo lMethod))
            {
                for (Type lType = GetType(); lMethod == null && lType != typeof(MonoBehaviour); lType = lType.BaseType)
                    lMethod = lType.GetMethod(iMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[lKey] = lMethod;
            }
            if (lMethod != null)
            {
                try
                {
                    object lResult = lMethod.Invoke(this, null);
                    if (lResult is IEnumerator lRoutine)
                        StartCoroutine(lRoutine);
                }
                catch (TargetInvocationException lException)
                {
                    // Rethrows the script's own exception to the caller with its stack trace,
                    // where Unity would log it and go on with the other scripts.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(lException.InnerException).Throw();
                }
            }
        }

        internal void CallAwakeAndEnable()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            CallEnable();
        }

        internal void CallEnable()
        {
            if (awoken && !enableSent && enabled && !destroyed && gameObject.activeInHierarchy)
            {
                enableSent = true;
                Send("OnEnable");
            }
        }

        internal void CallDisable()
        {
            if (enableSent)
            {
                enableSent = false;
                Send("OnDisable");
            }
            if (!gameObject.activeInHierarchy)
                coroutines.Clear();
        }

        /// <summary>
        /// Starts the coroutine even on an inactive object, unlike Unity, which refuses and logs an
        /// error; as in Unity, the first step runs at once, before this returns.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator iRoutine)
        {
            Coroutine lCoroutine = new Coroutine();
            lCoroutine.routines.Push(iRoutine);
            coroutines.Add(lCoroutine);
            Host.Step(lCoroutine);
            return lCoroutine;
        }

        public static void print(object iMessage)
        {
            Debug.Log(iMessage);
        }
    }
}
