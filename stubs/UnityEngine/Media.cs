// Stands in for the Unity engine: sound, sprites, animations, particles and curves. Nothing is
// heard or drawn; each keeps the state that scripts read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animation : Behaviour
    {
        public string clip = string.Empty;
        public string lastPlayed { get; private set; }

        public bool Play()
        {
            lastPlayed = clip;
            return true;
        }

        public bool Play(string iName)
        {
            lastPlayed = iName;
            return true;
        }
    }

    /// <summary>
    /// Plays one clip once enabled: clipLength seconds after it is enabled, it calls clipEvent, the
    /// event at the clip's end, on the scripts of its object, as Unity calls an animation event. A
    /// copy plays its clip from the start. With no length it plays nothing.
    /// </summary>
    public class Animator : Behaviour
    {
        public float clipLength = 0f;
        public string clipEvent;
        private float played = 0f;

        internal override void Reset(GameObject iGameObject)
        {
            base.Reset(iGameObject);
            played = 0f;
        }

        internal void Advance()
        {
            if (played >= clipLength)
                return;
            played += Time.deltaTime;
            if (played >= clipLength && clipEvent != null)
            {
                foreach (Component lComponent in gameObject.components.ToArray())
                {
                    if (lComponent is MonoBehaviour lBehaviour)
                        lBehaviour.Send(clipEvent);
                }
            }
        }
    }

    public class ParticleSystem : Component
    {
        public int emitted { get; private set; }
        public bool isPlaying { get; private set; }

        public void Emit(int iCount)
        {
            emitted += iCount;
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float iTime, float iValue)
        {
            time = iTime;
            value = iValue;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] iKeys)
        {
            keys = iKeys;
        }

        /// <summary>
        /// Linear between its keys, held flat past the first and the last.
        /// </summary>
        public float Evaluate(float iTime)
        {
            if (keys.Length == 0)
                return 0f;
            if (iTime <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (iTime <= keys[i].time)
                {
                    float lT = (iTime - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, lT);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
