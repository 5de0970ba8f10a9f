/*
 * Greets the player by the name held in DetailsController when the scene starts, and loads scene
 * index 2 when this object is clicked.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class PlayController : MonoBehaviour
{
    public GUIText username;

    public virtual void Start()
    {
        // The unchanged placeholder text counts as no name, so the stranger greeting is shown.
        if (DetailsController.username != "Enter your name")
        {
            username.text = "Welcome to game " + DetailsController.username;
        }
        else
        {
            username.text = "Welcome to game stranger";
        }
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        Application.LoadLevel(2);
    }

    public virtual void Main()
    {
    }
}

#pragma warning restore 1591
