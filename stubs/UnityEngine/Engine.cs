// Stand-in of the Unity engine: objects, components, behaviours and the frame loop, written from what
// the game's scripts call. Engine is the host side, the part the Unity player plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static List<Action> later = new List<Action>();
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        // A game object that is not in the scene, such as a prefab.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        internal static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        // Runs one frame; true while work is left for later frames.
        public static bool Frame()
        {
            var now = later;
            later = new List<Action>();
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                Call(behaviour, "Update");
            }
            now.ForEach(action => action());

            foreach (var gameObject in destroyed)
            {
                scene.Remove(gameObject);
                gameObject.transform.SetParent(null, false);
            }
            destroyed.Clear();
            if (SceneManager.loading >= 0)
            {
                scene.Clear();
                SceneManager.active = SceneManager.loading;
                SceneManager.loading = -1;
                scenes[SceneManager.active]();
            }
            return later.Count > 0 || Behaviours().Any(b => !b.started);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Position and rotation are ignored and the original's child transforms are not copied,
        /// unlike Unity, which places the clone and clones its whole hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name) { tag = original.tag };
            clone.SetActive(original.activeSelf);
            var map = new Dictionary<Object, Object> { [original] = clone, [original.transform] = clone.transform };
            foreach (var component in original.components)
            {
                var copy = (Component)component.MemberwiseClone();
                if (copy is MonoBehaviour behaviour)
                    behaviour.started = false;
                map[component] = copy;
                clone.components.Add(copy);
            }
            foreach (var copy in clone.components)
            {
                for (var type = copy.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(copy) is Object value && map.TryGetValue(value, out var mapped))
                            field.SetValue(copy, mapped);
                    }
                }
            }
            return clone;
        }

        public static void Destroy(GameObject gameObject)
        {
            Engine.destroyed.Add(gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined just gives null here, unlike Unity, which throws.
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable or OnDisable runs, and children of an inactive
            // object still update, unlike Unity.
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform parent;
        List<Transform> children = new List<Transform>();

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Runs to the first yield now, then one step a frame while the object stays in the scene.
        public void StartCoroutine(IEnumerator routine)
        {
            // The yielded value is never read, so a WaitForSeconds step lasts one frame here,
            // unlike Unity, which waits the given seconds; no Coroutine handle is returned either.
            if (routine.MoveNext())
                Engine.later.Add(() => { if (Engine.scene.Contains(gameObject)) StartCoroutine(routine); });
        }
    }
}
