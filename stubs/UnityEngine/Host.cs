// Part of the stand-in for the Unity engine, and its own, not Unity's API: the host's part that Unity runs itself and does not show.
// One call runs one frame: that frame's input, the Starts that are due, Update, the coroutines,
// the animators, LateUpdate, the coroutines that wait for the end of the frame, the time step
// and the destructions left for the end of the frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public static float frameTime = 1f / 30f;
        public static int frameCount { get; private set; }

        internal static bool inFrame = false;
        internal static List<Object> pendingDestroy = new List<Object>();

        /// <summary>
        /// Runs one frame in which the named keys are pressed ("q", "escape", "mouse 0" for the left
        /// button), with the mouse at iMouse when given.
        /// </summary>
        public static void Frame(Vector3? iMouse, params string[] iKeys)
        {
            frameCount++;
            Input.keysDown = new HashSet<string>(iKeys);
            Input.mouseButtonsDown = new HashSet<int>();
            if (Input.keysDown.Contains("mouse 0"))
                Input.mouseButtonsDown.Add(0);
            if (iMouse.HasValue)
                Input.mousePosition = iMouse.Value;
            Time.unscaledDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            inFrame = true;
            try
            {
                List<MonoBehaviour> lBehaviours = Live();
                foreach (MonoBehaviour lBehaviour in lBehaviours)
                {
                    if (!lBehaviour.started && Runs(lBehaviour))
                    {
                        lBehaviour.started = true;
                        lBehaviour.Send("Start");
                    }
                }
                foreach (MonoBehaviour lBehaviour in lBehaviours)
                {
                    if (lBehaviour.started && Runs(lBehaviour))
                        lBehaviour.Send("Update");
                }
                Resume(false);
                foreach (GameObject lGameObject in GameObject.all.ToArray())
                {
                    Animator lAnimator = lGameObject.GetComponent<Animator>();
                    if (lAnimator != null && lAnimator.enabled && lGameObject.activeInHierarchy)
                        lAnimator.Advance();
                }
                foreach (MonoBehaviour lBehaviour in Live())
                {
                    if (lBehaviour.started && Runs(lBehaviour))
                        lBehaviour.Send("LateUpdate");
                }
                Resume(true);
            }
            finally
            {
                inFrame = false;
                Input.keysDown.Clear();
                Input.mouseButtonsDown.Clear();
                List<Object> lPending = new List<Object>(pendingDestroy);
                pendingDestroy.Clear();
                foreach (Object lObject in lPending)
                    Object.DestroyImmediate(lObject);
            }
        }

        public static void Frame(params string[] iKeys)
        {
            Frame(null, iKeys);
        }

        /// <summary>
        /// Runs frames with no input while any coroutine of the scene is still running, at most
        /// iMaxFrames of them.
        /// </summary>
        public static void Settle(int iMaxFrames = 900)
        {
            for (int i = 0; i < iMaxFrames && busy; i++)
                Frame();
        }

        /// <summary>
        /// Destroys every object, as loading another scene would.
        /// </summary>
        public static void UnloadScene()
        {
            foreach (GameObject lGameObject in GameObject.all.ToArray())
            {
                if (lGameObject.transform.parent == null)
                    Object.DestroyImmediate(lGameObject);
            }
        }

        public static bool busy
        {
            get
            {
                foreach (MonoBehaviour lBehaviour in Live())
                {
                    if (lBehaviour.coroutines.Count > 0)
                        return true;
                }
                return false;
            }
        }

        private static bool Runs(MonoBehaviour iBehaviour)
        {
            return !iBehaviour.destroyed && iBehaviour.enabled && iBehaviour.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> lResults = new List<MonoBehaviour>();
            foreach (GameObject lGameObject in GameObject.all.ToArray())
            {
                if (lGameObject.activeInHierarchy)
                {
                    foreach (Component lComponent in lGameObject.components)
                    {
                        if (lComponent is MonoBehaviour lBehaviour && lBehaviour.awoken)
                            lResults.Add(lBehaviour);
                    }
                }
            }
            return lResults;
        }

        private static void Resume(bool iEndOfFrame)
        {
            foreach (MonoBehaviour lBehaviour in Live())
            {
                foreach (Coroutine lCoroutine in lBehaviour.coroutines.ToArray())
                {
                    if (lCoroutine.done || lCoroutine.stepFrame == frameCount && !iEndOfFrame)
                        continue;
                    object lWait = lCoroutine.waitFor;
                    bool lDue;
                    if (lWait is WaitForEndOfFrame)
                        lDue = iEndOfFrame;
                    else if (lWait is WaitForSeconds)
                        lDue = !iEndOfFrame && Time.time >= lCoroutine.resumeAt;
                    else if (lWait is Coroutine lInner)
                        lDue = !iEndOfFrame && lInner.done;
                    else
                        lDue = !iEndOfFrame;
                    if (lDue && lBehaviour.coroutines.Contains(lCoroutine))
                        Step(lCoroutine);
                }
                lBehaviour.coroutines.RemoveAll(c => c.done);
            }
        }

        /// <summary>
        /// Runs the coroutine to its next yield. A yielded IEnumerator runs nested, as in Unity:
        /// its caller goes on when it ends.
        /// </summary>
        internal static void Step(Coroutine iCoroutine)
        {
            iCoroutine.stepFrame = frameCount;
            while (iCoroutine.routines.Count > 0)
            {
                IEnumerator lRoutine = iCoroutine.routines.Peek();
                if (!lRoutine.MoveNext())
                {
                    iCoroutine.routines.Pop();
                    continue;
                }
                if (lRoutine.Current is IEnumerator lNested)
                {
                    iCoroutine.routines.Push(lNested);
                    continue;
                }
                iCoroutine.waitFor = lRoutine.Current;
                if (iCoroutine.waitFor is WaitForSeconds lSeconds)
                    iCoroutine.resumeAt = Time.time + lSeconds.seconds;
                return;
            }
            iCoroutine.done = true;
        }
    }
}
