/*
 * Shows the name entry screen. The text field is bound to the static username, and the button
 * saves that name with a zero score in the players table of game.db, then loads scene 1.
 */
using System;
using UnityEngine;
using Object = global::System.Object;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class DetailsController : MonoBehaviour
{
    [NonSerialized]
    public static string username = "Enter your name";
    
    public DetailsController () {}
    public virtual void Start ()
    {
    }    

    public virtual void Update ()
    {
    }
    
    public virtual void OnGUI ()
    {
        // The field is redrawn on every GUI pass from username and writes edits back, up to 50
        // characters.
        username = GUI.TextField(new Rect(500.0f, 300.0f, 150.0f, 25.0f), username, 50);
        if (GUI.Button(new Rect(520.0f, 330.0f, 100.0f, 40.0f), "PLAY NOW"))
        {
            // Values are spliced into SQL text, so the name is wrapped in single quotes with inner
            // quotes doubled; a'b becomes 'a''b'.
            Array values = new Array(new Object[] {("'" + username.Replace("'", "''")) + "'", "'0'"});
            dbAccess db = new dbAccess();
            db.OpenDB("game.db");
            // The columns have no declared types; InsertInto fills them in order, name then score.
            db.BasicQuery("CREATE TABLE IF NOT EXISTS players (name, score)", false);
            db.InsertInto("players", values);
            db.CloseDB();
            Application.LoadLevel(1);
        }
    }
    
    public virtual void Main ()
    {
    }
}
