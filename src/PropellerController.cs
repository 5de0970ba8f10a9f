/*
 * Spins the propeller about its local y axis while it is toggled on by e. The toggle runs
 * independently of the plane's start and gameover state.
 */
using System;
using UnityEngine;
using Object = global::System.Object;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class PropellerController : MonoBehaviour
{
    public float rotationsPerMinute = 240.0f;
    public bool start;
    
    public PropellerController () {}
    
    public virtual void Start ()
    {      
    }

    public virtual void Update ()
    {
        if (Input.GetKeyDown("e")) start = !start;
        // 20 times the default 240 gives 4800 degrees per second.
        if (start) this.transform.Rotate (0, 20.0f * rotationsPerMinute * Time.deltaTime, 0);
    }
    
    public virtual void Main ()
    {
    }
}
