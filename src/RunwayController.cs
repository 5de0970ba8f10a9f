/*
 * Colours the runway: it uses originalMaterial while the aeroplane lies inside a fixed x/z
 * rectangle and changeMaterial whenever it is outside.
 */
using System;
using UnityEngine;
using Object = global::System.Object;
using UnityScript.Lang;

[Serializable]
public class RunwayController : MonoBehaviour
{
    public Transform aeroplane;
    public Material originalMaterial;
    public Material changeMaterial;
    
    public RunwayController () {}
    
    public virtual void Start ()
    {      
    }

    public virtual void Update ()
    {        
        // Bounds are inclusive: x from -1682.805 to -1673.796 and z from -2195.109 to -2064.689.
        // The material is reassigned every frame.
        if (aeroplane.position.x < -1682.805f) this.renderer.material = changeMaterial;
        else if (aeroplane.position.x > -1673.796f) this.renderer.material = changeMaterial;
        else if (aeroplane.position.z < -2195.109f) this.renderer.material = changeMaterial;
        else if (aeroplane.position.z > -2064.689f) this.renderer.material = changeMaterial;
        else this.renderer.material = originalMaterial;
    }
    
    public virtual void Main ()
    {
    }
}
