// Stand-in for the game engine (UnityEngine), not the engine: scene objects and their components, with only
// the members that the scripts in src/ call. There is no renderer, physics engine or audio output: sprites
// and clips are blank placeholders with a size or a length.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones the object and its components with their field values; the clone is in the scene and gets Awake.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Skip(1))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Component component in clone.components)
                Engine.Send(component, "Awake");
            return clone;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) =>
            Engine.scene.Where(go => go.activeSelf).Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly bool inScene;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            this.inScene = inScene;
            if (inScene)
                Engine.scene.Add(this);
        }

        // Host call: the example builds its scenes with it. A component added to an object in the scene gets Awake.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (inScene && activeSelf)
                Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(go => go.activeSelf && go.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(go => go.activeSelf && go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        // This object's components first, then its children's, in order.
        public T[] GetComponentsInChildren<T>() =>
            gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    // The scripts have no moving parents: position and rotation are the world values.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Quaternion _rotation = Quaternion.identity;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // A zero quaternion reads back as identity.
        public Quaternion rotation
        {
            get { return _rotation; }
            set { _rotation = value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0 ? Quaternion.identity : value; }
        }

        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation.Rotate(translation);
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        // Host call: the example builds the eel's parts as children.
        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }
    }

    public class Sprite : Object
    {
        public Rect rect;

        // Host call: a blank placeholder of the given size in pixels.
        public Sprite(float width, float height)
        {
            rect.size = new Vector2(width, height);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipY;

        // A hundred pixels to a unit, scaled with the object.
        public Bounds bounds => new Bounds { size = new Vector3(sprite.rect.size.x / 100 * transform.localScale.x, sprite.rect.size.y / 100 * transform.localScale.y, 0) };
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class AudioClip : Object
    {
        public int frequency { get; private set; }
        public int samples { get; private set; }
        public float length => (float)samples / frequency;

        // A silent clip of the given length.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    // Playing advances timeSamples with the frame's time and stops at the clip's end, back at its start.
    public class AudioSource : Behaviour
    {
        AudioClip _clip;
        public int timeSamples;
        public bool isPlaying { get; private set; }

        public AudioClip clip
        {
            get { return _clip; }
            set { _clip = value; timeSamples = 0; }
        }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
            timeSamples = 0;
        }

        internal void Advance(float deltaTime)
        {
            if (!isPlaying)
                return;
            timeSamples += Mathf.RoundToInt(deltaTime * clip.frequency);
            if (timeSamples >= clip.samples)
                Stop();
        }
    }
}
