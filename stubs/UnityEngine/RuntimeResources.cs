// Stand-in for the Unity engine: Resources (prefab, json and txt files under the game's Resources folder; blank
// placeholders for missing art), TextAsset, coroutine yield instructions, AsyncOperation and WWW.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// path.prefab: a prefab asset (Instantiate puts it in the scene); .json/.txt: a TextAsset;
        /// no file: a blank placeholder of the kind asked for (a GameObject when no kind is named), null for a TextAsset.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.Name;
            if (s_Cache.TryGetValue(key, out Object cached) && cached)
            {
                return cached;
            }
            string file = Path.Combine(StandIn.ResourcesPath, path);
            Object asset = null;
            bool wantsText = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset);
            if (File.Exists(file + ".prefab") && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject)))
            {
                asset = StandIn.BuildAsset(Path.GetFileName(path), File.ReadAllText(file + ".prefab"));
            }
            else if (wantsText && (File.Exists(file + ".json") || File.Exists(file + ".txt")))
            {
                string textFile = File.Exists(file + ".json") ? file + ".json" : file + ".txt";
                asset = new TextAsset(File.ReadAllText(textFile)) { name = Path.GetFileName(path) };
            }
            else if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
            {
                asset = new GameObject(Path.GetFileName(path), false);
            }
            else if (systemTypeInstance != typeof(TextAsset) && typeof(Object).IsAssignableFrom(systemTypeInstance) && !typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                asset.name = Path.GetFileName(path);
            }
            s_Cache[key] = asset;
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true, progress = 1f };
        }
    }

    public class TextAsset : Object
    {
        private string m_Text;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Text = text;
        }

        public string text
        {
            get { return m_Text; }
        }

    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }
    }

    /// <summary>
    /// A web request; the game only keeps a field of this type, and no network is here.
    /// </summary>
    public class WWW
    {
    }
}
