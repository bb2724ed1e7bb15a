// Stands in for the Unity engine: UnityEvent, by which a scene wires a script's method to an event.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction iCall)
        {
            listeners.Add(iCall);
        }

        public void Invoke()
        {
            foreach (UnityAction lCall in listeners.ToArray())
                lCall();
        }
    }
}
