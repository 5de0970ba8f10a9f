/*
 * Component whose lifecycle hooks are all empty, so attaching it adds no behaviour.
 */
using System;
using UnityEngine;
using Object = global::System.Object;
using UnityScript.Lang;

[Serializable]
public class EnemyController : MonoBehaviour
{
    public EnemyController () {}
    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {       
    }
    
    public virtual void Main ()
    {
    }
}
