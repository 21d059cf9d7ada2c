// A plain stand-in for the Unity engine, not the engine: the engine's part of a frame. Start once
// and then Update for the enabled behaviours of active objects, coroutines stepped after them, the
// physics trigger messages, and a mouse click.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<IEnumerator> routines = new List<IEnumerator>();

        public static void Frame()
        {
            // A coroutine started in this frame resumes in the next.
            List<IEnumerator> waiting = routines.ToList();
            MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live)
            {
                Send(b, "Update");
            }
            foreach (IEnumerator routine in waiting)
            {
                if (!routine.MoveNext())
                {
                    routines.Remove(routine);
                }
            }
        }

        // OnTriggerEnter or OnTriggerExit to the behaviours of both objects, each given the
        // other's collider, then a frame.
        public static void Trigger(GameObject a, GameObject b, bool enter)
        {
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
            {
                Send(m, message, b.GetComponent<Collider>());
            }
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>())
            {
                Send(m, message, a.GetComponent<Collider>());
            }
            Frame();
        }

        // The left button goes down over a world point for one frame.
        public static void Click(Vector3 point)
        {
            Input.mousePosition = point;
            Input.mouseDown = true;
            Frame();
            Input.mouseDown = false;
        }

        // Empties the scene for a new one.
        public static void Clear()
        {
            foreach (GameObject g in GameObject.all.ToList())
            {
                Object.Destroy(g);
            }
            routines.Clear();
        }

        // As in Unity, an exception is logged and the frame goes on.
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            try
            {
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }
}
