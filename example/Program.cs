// The engine's part, and no more: builds each scene from the real scripts of src/, runs the frames (0.1 s each),
// calls the scripts by name, feeds them the typed input, one line a frame, and prints what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Engine
{
    static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();

    public static void Main ()
    {
        Load(0);
        Frame();
        Console.WriteLine(Screen());
        String line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Play(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            Console.WriteLine(Screen());
        }
    }

    static GameObject Add (String name)
    {
        GameObject g = new GameObject(name);
        GameObject.scene.Add(g);
        return g;
    }

    static GUIText Text ()
    {
        return Add("Text").AddComponent<GUIText>();
    }

    public static List<GameObject> Named (String name)
    {
        return GameObject.scene.FindAll(g => g.name == name);
    }

    // Builds the scene of that build index, its objects woken in order.
    public static void Load (int index)
    {
        GameObject.scene.Clear();
        MonoBehaviour.coroutines.Clear();
        Application.loadedLevel = index;
        Application.next = -1;
        if (index == 0) Add("Details").AddComponent<DetailsController>();
        else if (index == 1)
        {
            GUIText greeting = Text();
            Add("Play").AddComponent<PlayController>().username = greeting;
            Add("Quit").AddComponent<QuitController>();
        }
        else
        {
            Material plain = new Material { name = "plain" }, marked = new Material { name = "marked" };
            GameObject target = new GameObject("Target"), bomb = new GameObject("Bomb");
            target.AddComponent<Renderer>().material = plain;
            target.AddComponent<TargetController>().otherMaterial = marked;
            bomb.tag = "bomb";
            bomb.AddComponent<Rigidbody>();
            bomb.AddComponent<BombController>();
            GameObject plane = Add("Plane");
            plane.transform.position = new Vector3(-1678, 50, -2130);
            PlaneController pc = plane.AddComponent<PlaneController>();
            pc.rocketPrefab = bomb;
            pc.explosion = new GameObject("Explosion");
            pc.fuel = 100;
            pc.FireTip = plane.transform;
            pc.targets = Text();
            pc.fuelText = Text();
            pc.gameStatus = Text();
            pc.gameScore = Text();
            pc.level = index;
            Add("Propeller").AddComponent<PropellerController>();
            GameObject runway = Add("Runway");
            RunwayController rc = runway.AddComponent<RunwayController>();
            runway.AddComponent<Renderer>().material = rc.originalMaterial = plain;
            rc.changeMaterial = marked;
            rc.aeroplane = plane.transform;
            // The engine fixes no order among the scripts' Start: here the plane's runs before the generator's.
            TargetGenerator generator = Add("Targets").AddComponent<TargetGenerator>();
            generator.targetPrefab = target;
            generator.target = index + 1;
        }
        foreach (MonoBehaviour b in Behaviours())
        {
            awoken.Add(b);
            Send(b, "Awake");
        }
    }

    // One line of input: a key (e, z, x, space, left, right, up, down), type TEXT, click LABEL, mouse NAME,
    // hit N, crash, or a number of frames with nothing pressed.
    public static void Play (String line)
    {
        String[] words = line.Trim().Split(new[] { ' ' }, 2);
        String rest = words.Length > 1 ? words[1] : "";
        int frames;
        if (int.TryParse(words[0], out frames))
        {
            for (int n = 0; n < frames; n++) Frame();
            return;
        }
        if (words[0] == "type") GUI.typed = rest;
        else if (words[0] == "click") GUI.clicked = rest;
        else if (words[0] == "mouse") foreach (GameObject g in Named(rest)) Send(g, "OnMouseDown");
        else if (words[0] == "hit") Collide(Named("Target")[int.Parse(rest) - 1], Named("Bomb").Last());
        else if (words[0] == "crash") Collide(Named("Plane")[0], Named("Runway")[0]);
        else Input.key = words[0];
        Frame();
    }

    public static void Collide (GameObject a, GameObject b)
    {
        Send(a, "OnCollisionEnter", new Collision { gameObject = b });
        Send(b, "OnCollisionEnter", new Collision { gameObject = a });
    }

    // Resumes the coroutines whose wait has passed, starts the new scripts, then Update and OnGUI for every script;
    // a scene asked for is loaded at the end of the frame and shown by a frame of its own.
    public static void Frame ()
    {
        foreach (IEnumerator routine in MonoBehaviour.coroutines.ToArray())
        {
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            if (wait != null && (wait.seconds -= Time.deltaTime) > 0.001f) continue;
            if (!routine.MoveNext()) MonoBehaviour.coroutines.Remove(routine);
        }
        MonoBehaviour[] live = Behaviours();
        foreach (MonoBehaviour b in live)
        {
            if (!started.Add(b)) continue;
            if (awoken.Add(b)) Send(b, "Awake");
            Send(b, "Start");
        }
        foreach (MonoBehaviour b in live) Send(b, "Update");
        GUI.drawn.Clear();
        foreach (MonoBehaviour b in live) Send(b, "OnGUI");
        Input.key = GUI.typed = GUI.clicked = null;
        if (Application.next < 0) return;
        Load(Application.next);
        Frame();
    }

    static MonoBehaviour[] Behaviours ()
    {
        return GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
    }

    static void Send (GameObject g, String name, params object[] args)
    {
        foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Send(b, name, args);
    }

    // Calls the script's method of that name, if it has one; its exception is printed and the frame goes on.
    static void Send (MonoBehaviour b, String name, params object[] args)
    {
        MethodInfo method = b.GetType().GetMethod(name);
        try
        {
            if (method != null) method.Invoke(b, args);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
        }
    }

    // The scene index, the non-empty texts, the materials, the plane, bombs and explosions, then what the GUI drew.
    public static String Screen ()
    {
        List<String> parts = new List<String> { "scene " + Application.loadedLevel };
        int n = 0;
        foreach (GameObject g in GameObject.scene)
        {
            GUIText text = g.GetComponent<GUIText>();
            Renderer look = g.GetComponent<Renderer>();
            Vector3 p = g.transform.position;
            if (text != null && text.text != "") parts.Add(text.text + (text.color.Equals(Color.red) ? " (red)" : ""));
            else if (look != null) parts.Add((g.name == "Target" ? "Target " + ++n : g.name) + " " + look.material.name);
            else if (g.name == "Plane") parts.Add(String.Format("Plane ({0:0.#}, {1:0.#}, {2:0.#})", p.x, p.y, p.z));
            else if (g.name == "Bomb" || g.name == "Explosion") parts.Add(g.name);
        }
        parts.AddRange(GUI.drawn.Select(d => "[" + d + "]"));
        return String.Join(" | ", parts);
    }
}
