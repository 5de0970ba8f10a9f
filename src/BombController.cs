/*
 * Drives a dropped bomb: it pushes the bomb along its local down axis every frame and removes it
 * on its first collision.
 */
using System;
using UnityEngine;
using Object = global::System.Object;
using UnityScript.Lang;

[Serializable]
public class BombController : MonoBehaviour
{
    public BombController () {}
    public virtual void Start ()
    {
    }    

    public virtual void Update ()
    {
        // The force is applied once per frame with no Time.deltaTime factor, so the total push
        // depends on how many frames pass.
        this.rigidbody.AddRelativeForce(Vector3.up * -2000.0f);
    }
    
    public virtual void Explode ()
    {
        this.rigidbody.AddExplosionForce(75.0f, this.transform.position, 0.5f);
    }
    
    public virtual void OnCollisionEnter (Collision col)
    {
        // Any contact removes the bomb; a target struck by it counts the hit in its own collision
        // handler.
        MonoBehaviour.Destroy(this.gameObject);
    }
    
    public virtual void Main ()
    {
    }
}
