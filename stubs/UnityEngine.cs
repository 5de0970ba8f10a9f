// Stand-in for the engine's scripting API (UnityEngine): plain objects, no physics or drawing, only the members the
// scripts call, and the public fields and components list through which example/ builds the scenes and runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public String name;

        // Clones a GameObject prefab with its components into the scene.
        public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = (GameObject)original.MemberwiseClone();
            clone.components = new List<Component>();
            foreach (Component c in ((GameObject)original).components)
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // The clone's scripts get no Awake here, unlike Unity, which runs Awake on an active
            // clone's scripts before Instantiate returns.
            GameObject.scene.Add(clone);
            return clone;
        }

        // Takes a GameObject out of the scene, or a component off its GameObject.
        public static void Destroy (Object obj)
        {
            // The object goes at once in this stub, unlike Unity, which destroys it after the
            // current Update loop, so it can still be found until then.
            if (obj is GameObject) GameObject.scene.Remove((GameObject)obj);
            else ((Component)obj).gameObject.components.Remove((Component)obj);
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> scene = new List<GameObject>();

        public String tag = "Untagged";
        public List<Component> components = new List<Component>();

        public GameObject (String name)
        {
            this.name = name;
            this.AddComponent<Transform>();
        }

        public Transform transform
        {
            get { return this.GetComponent<Transform>(); }
        }

        public T AddComponent<T> () where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            this.components.Add(c);
            return c;
        }

        public T GetComponent<T> () where T : Component
        {
            return (T)this.components.Find(c => c is T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public Rigidbody rigidbody
        {
            get { return this.gameObject.GetComponent<Rigidbody>(); }
        }

        public Renderer renderer
        {
            get { return this.gameObject.GetComponent<Renderer>(); }
        }
    }

    public class MonoBehaviour : Component
    {
        public static List<IEnumerator> coroutines = new List<IEnumerator>();

        // Runs the routine to its first yield; the engine resumes it when its WaitForSeconds has passed.
        public void StartCoroutine (IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public void Translate (float x, float y, float z)
        {
            this.position = new Vector3(this.position.x + x, this.position.y + y, this.position.z + z);
        }

        // Plain: turns about the world axes, the angles kept in degrees.
        public void Rotate (float x, float y, float z)
        {
            this.rotation = new Quaternion(this.rotation.x + x, this.rotation.y + y, this.rotation.z + z);
        }
    }

    // No physics: the pushes are summed and nothing moves by them.
    public class Rigidbody : Component
    {
        public Vector3 force;

        public void AddRelativeForce (Vector3 f)
        {
            this.force = new Vector3(this.force.x + f.x, this.force.y + f.y, this.force.z + f.z);
        }

        public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
    }

    public class GUIText : Component
    {
        public String text = "";
        public Color color;
    }

    public struct Color
    {
        public float r, g, b, a;

        public static readonly Color red = new Color { r = 1, a = 1 };
    }

    public struct Vector3
    {
        public float x, y, z;

        public static readonly Vector3 up = new Vector3(0, 1, 0);

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator * (Vector3 v, float d)
        {
            return new Vector3(v.x * d, v.y * d, v.z * d);
        }
    }

    // Plain: holds angles about the world axes in degrees.
    public struct Quaternion
    {
        public float x, y, z;

        public static readonly Quaternion identity = new Quaternion();

        public Quaternion (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect (float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class GUI
    {
        // What the player typed and clicked this frame, and what was drawn.
        public static String typed, clicked;
        public static List<String> drawn = new List<String>();

        public static String TextField (Rect position, String text, int maxLength)
        {
            if (typed != null) text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
            drawn.Add(text);
            return text;
        }

        public static bool Button (Rect position, String text)
        {
            drawn.Add(text);
            return text == clicked;
        }
    }

    public enum KeyCode
    {
        Space
    }

    public static class Input
    {
        // The key held this frame: a key's name, or an arrow (left, right, up, down).
        public static String key;

        public static bool GetKeyDown (String name)
        {
            return name == key;
        }

        public static bool GetKeyDown (KeyCode code)
        {
            return GetKeyDown(code.ToString().ToLower());
        }

        public static bool GetKey (String name)
        {
            return name == key;
        }

        public static float GetAxis (String axisName)
        {
            String plus = axisName == "Horizontal" ? "right" : "up", minus = axisName == "Horizontal" ? "left" : "down";
            // Gives -1, 0 or 1 at once, unlike Unity, whose GetAxis for keyboard input eases
            // toward the target value over several frames.
            return key == plus ? 1 : key == minus ? -1 : 0;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here, unlike Unity, where deltaTime is measured afresh each frame.
        /// </summary>
        public static float deltaTime = 0.1f;
    }

    public static class Application
    {
        public static int loadedLevel;
        public static int next = -1;
        public static bool quit;

        // The engine switches scenes at the end of the frame.
        public static void LoadLevel (int index)
        {
            next = index;
        }

        public static void Quit ()
        {
            quit = true;
        }
    }

    public static class Random
    {
        static System.Random draw = new System.Random();

        public static int Range (int min, int max)
        {
            return draw.Next(min, max);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds (float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}
