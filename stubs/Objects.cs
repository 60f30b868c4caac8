// A stand-in for the game engine (Unity): its objects, components and the settings they reach.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Destroys at once: a GameObject with all its components, or one component.</summary>
        public static void Destroy(Object obj)
        {
            // The object goes at once here, with OnDestroy called right away, where Unity destroys
            // it after the current Update loop; == is not overloaded, so a destroyed object does
            // not equal null as it does in Unity.
            if (obj == null || obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                Engine.objects.Remove(g);
                foreach (var c in g.GetComponents<Component>())
                    Destroy(c);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                (c as MonoBehaviour)?.Call("OnDestroy");
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Only sets the flag, where Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake and OnEnable are not called here, unlike Unity, which calls them as the
            // component is added.
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var c in components)
                if (c is T found)
                    return found;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            var found = new List<T>();
            foreach (var c in components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    /// <summary>The stand-in has no parents, so position and localPosition are the same.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
        public Vector3 position { get { return localPosition; } set { localPosition = value; } }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }

        /// <summary>Calls the script's own Start, Update or OnDestroy, where it has one.</summary>
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, System.Type.EmptyTypes, null)?.Invoke(this, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Component { }

    public class Light : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        Material[] slots = new Material[0];
        bool ownsFirst;

        /// <summary>The first slot, copied for this renderer on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownsFirst)
                {
                    slots[0] = new Material(slots[0]);
                    ownsFirst = true;
                }
                return slots[0];
            }
        }

        public Material[] materials
        {
            // Gives the same Material objects in a new array, where Unity gives this renderer its
            // own copies.
            get { return (Material[])slots.Clone(); }
            set { slots = (Material[])value.Clone(); ownsFirst = false; }
        }
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public void SetAlpha(float alpha) { this.alpha = alpha; }
        public float GetAlpha() { return alpha; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }

        public static void Quit() { quitRequested = true; }
    }
}
