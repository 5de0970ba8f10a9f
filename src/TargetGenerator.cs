using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

#pragma warning disable 1591

[Serializable]
public class TargetGenerator : MonoBehaviour
{
    public GameObject targetPrefab;

    public Array targets;

    public int target;

    [NonSerialized]
    public static int targetNumber;

    public TargetGenerator()
    {
        targets = new Array();
    }

    public virtual void Awake()
    {
        // Copies the inspector count into a static field shared by every TargetGenerator, so the
        // last one to wake sets it, before any script's Start reads it.
        targetNumber = target;
    }

    // Use this for initialization
    public virtual void Start()
    {
        int i = 0;
        // A zero or negative count leaves the array empty, so no targets spawn.
        while (i < targetNumber)
        {
            targets.push(default(GameObject));
            i++;
        }
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(targets);
        while (enumerator.MoveNext())
        {
            // The integer Range overload excludes its maximum, so x falls in -2196..-952,
            // z in -2285..-859, and height is always 60.
            GameObject t = (GameObject)Instantiate(targetPrefab, new Vector3(UnityEngine.Random.Range(-2196, -951), 60, UnityEngine.Random.Range(-2285, -858)), Quaternion.identity);
            // Writes the spawned object back into the current array slot, replacing its empty
            // placeholder.
            UnityRuntimeServices.Update(enumerator, t);
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}

#pragma warning restore 1591
