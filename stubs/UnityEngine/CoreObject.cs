// Stand-in for the Unity engine: Object, Debug, attributes and small enums (only what the game calls).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; compares equal to null once destroyed, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool m_Destroyed;
        private string m_Name = "";

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_Destroyed;
            bool bNull = (object)b == null || b.m_Destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.m_Destroyed;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Destroys at the end of the frame (or after t seconds of game time).
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject || obj is Component)
            {
                StandIn.ScheduleDestroy(obj, t);
            }
            else
            {
                // Objects that are neither a GameObject nor a Component count as destroyed at once
                // here, and the delay t is ignored, while Unity always waits until after the
                // current Update loop.
                obj.m_Destroyed = true;
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            StandIn.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.m_DontDestroy = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            return StandIn.Clone(original, null, false, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)StandIn.Clone(original, null, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)StandIn.Clone(original, parent, false, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)StandIn.Clone(original, null, false, new Pose(position, rotation));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindObjectsOfType(type))
            {
                return o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        /// <summary>
        /// The live objects of the type in active GameObjects, as Unity finds them.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in StandIn.AllLiveObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// A position and rotation handed to Instantiate.
    /// </summary>
    public struct Pose
    {
        public Vector3 position;
        public Quaternion rotation;

        public Pose(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    public enum LogType
    {
        Error = 0,
        Log = 3,
        Exception = 4
    }

    /// <summary>
    /// The game's log: written to standard output and raised through Application.logMessageReceived.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception);
        }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLog(text, type == LogType.Exception ? message.ToString() : "", type);
        }
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public struct LayerMask
    {
        private static List<string> Names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
        };

        /// <summary>
        /// Built-in layers keep Unity's numbers; the project's own layer names get the next free numbers from 8.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int index = Names.IndexOf(layerName);
            // An unknown name never gives -1 here: it is added to the list and gets the next
            // number. With the eight built-in entries, the first such name gets 8, the next 9, and
            // so on, up to 31. Unity returns -1 for any name that is not a layer set up in the
            // project, and this stub gives -1 only once all 32 numbers are taken.
            if (index < 0 && Names.Count < 32)
            {
                Names.Add(layerName);
                index = Names.Count - 1;
            }
            return index;
        }

    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
