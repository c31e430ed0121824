// Stand-in for the Unity engine's objects (UnityEngine): GameObject and its components, Transform,
// Vector3, Quaternion, Color, Sprite and audio. Only the members the game's scripts call, plus what a
// host needs to make objects and sprites. There is no hierarchy: every object is a root of its scene,
// and each one's transform is a RectTransform. Sprites and clips are blank, named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            scene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponent<T>();

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public static GameObject Find(string name) => scene.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Transform : Component
    {
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Quaternion rotation { get; set; }
        public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    // A rotation kept as its Euler angles.
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    // No sound is made: the source only keeps whether it is playing.
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }
}
