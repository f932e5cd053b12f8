/*
 * Stand-in for the Unity engine's player loop: the loaded scene's objects, the script lifecycle
 * (Awake, OnEnable, Start, FixedUpdate on 0.02 s steps, Update, OnDisable), coroutines,
 * Instantiate, Destroy and scene loading. Script methods are found and called by reflection, as
 * Unity does; an exception in a script is logged and the frame goes on. Random restarts from the
 * same seed at each scene load, so a run repeats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    internal interface IWaitable
    {
        void Wait();
    }

    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, double due)> pendingDestroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static double time, fixedTime;
        internal static float frameDelta;
        internal static bool inFixedStep;
        static bool running;
        static int suspended, frameCount;
        static int pendingLoad = -1;

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void MakeAsset(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
        }

        internal static IEnumerable<T> All<T>() where T : Component
            => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().Where(c => !c.destroyed).ToArray();

        // Brings every script under go (or just the component) in line with its enabled and active state.
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Refresh(Component component)
        {
            if (!(component is MonoBehaviour mb) || !running || suspended > 0 || mb.destroyed || mb.gameObject.asset) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            bool shouldLive = active && mb.enabled && !mb.destroyed;
            if (shouldLive && !mb.live)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
            else if (!shouldLive && mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable");
            }
            if (!mb.gameObject.activeInHierarchy) coroutines.RemoveAll(c => c.owner == mb);
        }

        static MethodInfo Method(Type type, string name, int arguments)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            return methods[(type, name)] = found;
        }

        internal static bool Has(MonoBehaviour mb, string name, int arguments = 0) => Method(mb.GetType(), name, arguments) != null;

        internal static object Call(MonoBehaviour mb, string name, params object[] arguments)
        {
            MethodInfo method = Method(mb.GetType(), name, arguments.Length);
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, arguments);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        // Prints the exception the way Unity's console shows it, with the script method it came from.
        internal static void LogException(Exception e)
        {
            StackFrame frame = new StackTrace(e).GetFrames().FirstOrDefault(f => f.GetMethod()?.DeclaringType?.Assembly.GetName().Name == "Game")
                ?? new StackTrace(e).GetFrame(0);
            MethodBase where = frame?.GetMethod();
            Console.WriteLine($"{e.GetType().Name}: {e.Message}" + (where == null ? "" : $" (in {where.DeclaringType?.Name}.{where.Name})"));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            if (Step(coroutine)) coroutines.Add(coroutine);
            return coroutine;
        }

        // A coroutine resumes at the earliest in the frame after the one it yielded in.
        static bool Step(Coroutine coroutine)
        {
            coroutine.frame = frameCount;
            try
            {
                return coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                return false;
            }
        }

        static IEnumerable<MonoBehaviour> Scripts() => objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>();

        internal static void Frame(float delta)
        {
            time += delta;
            frameDelta = delta;
            frameCount++;
            foreach (MonoBehaviour mb in Scripts())
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
            while (fixedTime + Time.fixedDeltaTime <= time + 1e-9)
            {
                fixedTime += Time.fixedDeltaTime;
                inFixedStep = true;
                foreach (MonoBehaviour mb in Scripts())
                    if (mb.live && mb.started) Call(mb, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                inFixedStep = false;
            }
            foreach (MonoBehaviour mb in Scripts())
                if (mb.live && mb.started) Call(mb, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutines.Contains(coroutine) || coroutine.frame == frameCount) continue;
                (coroutine.routine.Current as IWaitable)?.Wait();
                if (!Step(coroutine)) coroutines.Remove(coroutine);
            }
            foreach (NavMeshAgent agent in All<NavMeshAgent>()) agent.Step(delta);
            foreach (Animator animator in All<Animator>()) animator.Step(delta);
            foreach (var pending in pendingDestroys.Where(p => p.due <= time).ToArray())
            {
                pendingDestroys.Remove(pending);
                DestroyNow(pending.target);
            }
            if (pendingLoad >= 0) Load(pendingLoad);
            Input.EndFrame();
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target) pendingDestroys.Add((target, time + delay));
        }

        static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject go)
            {
                go.SetActive(false);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                // This method sends no OnDestroy message to the scripts it destroys, unlike Unity,
                // which calls OnDestroy on each of them.
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.SetParent(null, false);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (target is Component component)
            {
                if (component is MonoBehaviour mb && mb.live)
                {
                    mb.live = false;
                    Call(mb, "OnDisable");
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            suspended++;
            GameObject copy = Clone(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            suspended--;
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Refresh(copy);
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.Attach(c.GetType());
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        // Unity copies what it serializes: public fields of scripts, every field of its own components.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
                    // Private fields marked with SerializeField are skipped as well, though Unity
                    // serializes them and copies them to the clone.
                    if (t.Assembly != typeof(Object).Assembly && !field.IsPublic) continue;
                    field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
                // A dictionary is copied into a new one here, though Unity does not serialize
                // dictionaries, so in Unity the clone keeps whatever its own field initializer
                // made.
                case IDictionary dictionary:
                    return Activator.CreateInstance(value.GetType(), dictionary);
                default:
                    // Other reference values, such as instances of plain classes, end up shared
                    // between original and clone; Unity instead copies Serializable classes by
                    // value and leaves fields of types it cannot serialize to the clone's
                    // initializer.
                    return value;
            }
        }

        internal static void RequestLoad(int index) => pendingLoad = index;

        internal static void Load(int index)
        {
            pendingLoad = -1;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) DestroyNow(go);
            objects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            Physics.contacts.Clear();
            Random.Reset();
            running = false;
            builders[index]();
            running = true;
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray()) Refresh(c);
        }
    }
}
