/*
 * Registers a bomb hit on a target: the first contact with an object tagged bomb swaps the
 * material, lowers PlaneController.remainingTargets and destroys the bomb.
 */
using System;
using UnityEngine;
using Object = global::System.Object;
using UnityScript.Lang;

[Serializable]
public class TargetController : MonoBehaviour
{
    public Material otherMaterial;
    public Boolean enable;
    
    public TargetController () {
        // Lets each target count only once; it is cleared after the first hit.
        enable = true;
    }
    
    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
    }
    
    public virtual void OnCollisionEnter (Collision col)
    {
        // Contacts with any other tag, or after the first hit, change nothing.
        if (enable && col.gameObject.tag == "bomb")
        {
            this.renderer.material = otherMaterial;
            PlaneController.remainingTargets -= 1;
            Destroy(col.gameObject);
            enable = false;
        }
    }
    
    public virtual void Main ()
    {
    }
}
