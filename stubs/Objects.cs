// Stand-in for the engine's objects, not the engine: scene objects, components, scripts and
// coroutines, with only the members src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // A live copy as the scene would make it: fresh components whose public and serialized fields
        // are copied, with references to the original pointing at the copy's own.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored here, unlike Unity, which applies it to the clone.
            GameObject clone = new GameObject(original.name + "(Clone)", true) { tag = original.tag, activeSelf = original.activeSelf };
            clone.transform.position = position;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            for (int i = 0; i < clone.components.Count; i++)
            {
                foreach (FieldInfo f in clone.components[i].GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    {
                        // Values are copied by reference, so an array or list is shared with the
                        // original, unlike Unity, which copies serialized data into the clone.
                        object value = f.GetValue(original.components[i]);
                        if (value == original)
                        {
                            value = clone;
                        }
                        else if (value is Component k && k.gameObject == original)
                        {
                            value = clone.components[original.components.IndexOf(k)];
                        }
                        f.SetValue(clone.components[i], value);
                    }
                }
            }
            clone.live = true;
            Engine.objects.Add(clone);
            clone.Wake();
            return clone;
        }

        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; } = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool live, kept, destroyed;

        // A prefab is held by the start and is never live: no Update, not found by tag.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            if (!prefab)
            {
                live = true;
                Engine.objects.Add(this);
            }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            activeSelf = value;
            Wake();
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Wake();
            return component;
        }

        // Calls the method, private ones included, on every script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A missing receiver is skipped silently, unlike Unity's default, which logs an
                // error when no script has the method.
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return Engine.objects.Where(o => o.tag == tag && o.activeSelf && !o.destroyed).ToArray();
        }

        // Awake runs once a script is on an active live object, and waits while a scene is being built.
        internal void Wake()
        {
            if (!activeSelf || !live || Engine.loading)
            {
                return;
            }
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public IEnumerator enumerator;
            public long frame;
            public double realAt, gameAt;
        }

        // Runs to the first yield at once, as the engine does; a stopped enumerator goes on where it was.
        public void StartCoroutine(IEnumerator routine)
        {
            Advance(new Routine { enumerator = routine });
        }

        public void StopCoroutine(IEnumerator routine)
        {
            routines.RemoveAll(r => r.enumerator == routine);
        }

        internal void Call(string method)
        {
            // A Start declared as IEnumerator is invoked, but its enumerator is discarded, unlike
            // Unity, which runs it as a coroutine.
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        internal void StepCoroutines()
        {
            if (!gameObject.activeSelf || gameObject.destroyed)
            {
                routines.Clear();
            }
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && Engine.frame > r.frame && Engine.realTime >= r.realAt - 1e-6 && Engine.gameTime >= r.gameAt - 1e-6)
                {
                    Advance(r);
                }
            }
        }

        void Advance(Routine r)
        {
            routines.Remove(r);
            if (!r.enumerator.MoveNext())
            {
                return;
            }
            r.frame = Engine.frame;
            r.realAt = r.enumerator.Current is WaitForSecondsRealtime real ? Engine.realTime + real.seconds : 0;
            r.gameAt = r.enumerator.Current is WaitForSeconds game ? Engine.gameTime + game.seconds : 0;
            routines.Add(r);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        public readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // No parenting here, so local is world.
    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 localPosition
        {
            get => position;
            set => position = value;
        }
    }

    public class SerializeField : Attribute
    {
    }
}
