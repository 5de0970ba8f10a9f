/*
 * Quits the application when its object is clicked; OnMouseDown fires only if the object has a
 * collider.
 */
using System;
using UnityEngine;
using Object = global::System.Object;
using UnityScript.Lang;

[Serializable]
public class QuitController : MonoBehaviour
{
    public QuitController () {}
    
    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
    }
    
    public virtual void OnMouseDown ()
    {
        Application.Quit();
    }
    
    public virtual void Main ()
    {
    }
}
