// Stands in for the Unity engine: time, input, the camera, the application's facts, the log,
// resources and the yield instructions of coroutines. The screen is the world here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime = 0f;
        public static float unscaledDeltaTime = 0f;
        public static float timeScale = 1f;
        public static float time = 0f;
    }

    public static class Input
    {
        internal static HashSet<string> keysDown = new HashSet<string>();
        internal static HashSet<int> mouseButtonsDown = new HashSet<int>();

        public static Vector3 mousePosition;

        public static bool GetKeyDown(string iName)
        {
            return keysDown.Contains(iName);
        }

        public static bool GetMouseButtonDown(int iButton)
        {
            return mouseButtonsDown.Contains(iButton);
        }

        /// <summary>
        /// "Cancel" is the Esc key, "Fire1" the left mouse button.
        /// </summary>
        public static bool GetButtonDown(string iName)
        {
            if (iName == "Cancel")
                return GetKeyDown("escape");
            if (iName == "Fire1")
                return GetMouseButtonDown(0);
            // Any other name gives false, where Unity throws an ArgumentException for a button
            // that is not set up in the input manager.
            return false;
        }
    }

    public class Camera : Behaviour
    {
        private static Camera mMain;

        /// <summary>
        /// The first active camera of the scene.
        /// </summary>
        public static Camera main
        {
            get
            {
                if (mMain == null || !mMain.gameObject.activeInHierarchy)
                    mMain = Object.FindObjectOfType<Camera>();
                return mMain;
            }
        }

        /// <summary>
        /// Returns the point unchanged, where Unity projects it through the camera; screen and
        /// world coordinates coincide here.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 iPosition)
        {
            return iPosition;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static bool isEditor = false;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-stand-in");
    }

    public static class Debug
    {
        public static void Log(object iMessage)
        {
            Console.WriteLine(iMessage);
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/iPath.bytes beside the running program; null when there is none.
        /// </summary>
        public static Object Load(string iPath)
        {
            string lFile = Path.Combine(AppContext.BaseDirectory, "Resources", iPath + ".bytes");
            if (!File.Exists(lFile))
                return null;
            TextAsset lAsset = new TextAsset();
            lAsset.name = Path.GetFileName(iPath);
            lAsset.bytes = File.ReadAllBytes(lFile);
            return lAsset;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string iHeader)
        {
            header = iHeader;
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float iSeconds)
        {
            seconds = iSeconds;
        }
    }
}
