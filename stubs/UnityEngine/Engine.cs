// Stand-in for the Unity engine: the player loop. The host registers a builder for each scene and
// calls Frame for every frame, which the engine itself does on its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The scene builders, by build index: each makes the objects its scene holds.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static readonly List<Routine> invokes = new List<Routine>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        internal static int sceneToLoad = -1;
        static bool loading;

        internal class Routine
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator steps;
            public float time, repeat;
        }

        // Start, FixedUpdate, Update, due Invokes and coroutines, LateUpdate, then the destroys
        // and a scene load asked for.
        public static void Frame(float deltaTime)
        {
            Time.smoothDeltaTime = Time.time == 0f ? deltaTime : Time.smoothDeltaTime * 0.8f + deltaTime * 0.2f;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.isActiveAndEnabled && !script.started)
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            }
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
            // more times a frame on its fixed timestep.
            Run("FixedUpdate");
            Run("Update");
            foreach (Routine r in invokes.Where(r => r.time <= Time.time).ToList())
            {
                invokes.Remove(r);
                if (r.owner)
                {
                    Call(r.owner, r.method, null);
                    if (r.repeat > 0f)
                    {
                        r.time += r.repeat;
                        invokes.Add(r);
                    }
                }
            }
            foreach (Routine r in coroutines.Where(r => r.time <= Time.time).ToList())
            {
                Step(r);
            }
            Run("LateUpdate");
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (sceneToLoad >= 0)
            {
                Load(sceneToLoad);
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        static void Run(string method)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.isActiveAndEnabled)
                {
                    Call(script, method, null);
                }
            }
        }

        internal static void Step(Routine r)
        {
            // Only a destroyed owner ends a coroutine here; Unity also stops a script's coroutines
            // when its GameObject is deactivated.
            if (!r.owner || !r.steps.MoveNext())
            {
                coroutines.Remove(r);
                return;
            }
            // Any yield other than WaitForSeconds, a nested coroutine included, resumes next frame
            // here; Unity waits for a yielded coroutine to finish.
            r.time = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0f);
        }

        // Calls a public or private method with no argument or one; false when there is none.
        internal static bool Call(MonoBehaviour target, string name, object value)
        {
            for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (method != null)
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    object argument = parameters.Length == 0 || value == null || parameters[0].ParameterType.IsInstanceOfType(value)
                        ? value : Convert.ChangeType(value, parameters[0].ParameterType);
                    method.Invoke(target, parameters.Length == 0 ? null : new[] { argument });
                    return true;
                }
            }
            return false;
        }

        // Awake and OnEnable of the scripts that have just become active, children included.
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components.ToList())
            {
                Wake(component);
            }
            foreach (Transform child in go.transform.Cast<Transform>().ToList())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Wake(Component component)
        {
            if (loading)
            {
                return;
            }
            if (component is Animator animator)
            {
                animator.Play("");
            }
            if (component is MonoBehaviour script)
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake", null);
                }
                if (script.isActiveAndEnabled)
                {
                    Call(script, "OnEnable", null);
                }
            }
        }

        /// <summary>
        /// Destroyed objects get neither OnDisable nor OnDestroy in this stub, unlike Unity, which
        /// calls both.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parent = null;
                foreach (GameObject each in objects.Where(o => ReferenceEquals(o, go) || IsBelow(o.transform, go.transform)).ToList())
                {
                    each.components.ForEach(c => c.destroyed = true);
                    each.destroyed = true;
                    objects.Remove(each);
                }
            }
            obj.destroyed = true;
        }

        static bool IsBelow(Transform t, Transform root) => t.parent != null && (ReferenceEquals(t.parent, root) || IsBelow(t.parent, root));

        // The objects not kept by DontDestroyOnLoad go; the new scene's are built, then woken.
        static void Load(int index)
        {
            sceneToLoad = -1;
            objects.Where(o => !o.persistent && o.transform.parent == null).ToList().ForEach(DestroyNow);
            int first = objects.Count;
            loading = true;
            scenes[index]();
            loading = false;
            objects.Skip(first).Where(o => o.transform.parent == null).ToList().ForEach(Wake);
        }

        // Copies an object with its children and components; the copies' fields that pointed
        // inside the original, lists too, point at the copied objects.
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CopyTree(original, parent, copies);
            copy.name = original.name + "(Clone)";
            foreach (Component component in copies.Values.OfType<Component>())
            {
                Repoint(component, copies);
            }
            loading = wasLoading;
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                // MemberwiseClone copies every field, private ones too, and leaves lists shared
                // unless Repoint swaps them; Unity's Instantiate copies only serialized fields and
                // gives each copy its own lists.
                Component c = component.Clone();
                c.gameObject = copy;
                c.awoken = c.started = false;
                c.Copied();
                copy.components.Add(c);
                copies[component] = c;
            }
            foreach (Transform child in original.transform)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }

        static void Repoint(Component component, Dictionary<Object, Object> copies)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object o && copies.TryGetValue(o, out Object copy))
                    {
                        field.SetValue(component, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType && list.OfType<Object>().Any(copies.ContainsKey))
                    {
                        IList copiedList = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                        {
                            copiedList.Add(item is Object io && copies.TryGetValue(io, out Object c) ? c : item);
                        }
                        field.SetValue(component, copiedList);
                    }
                }
            }
        }
    }
}
