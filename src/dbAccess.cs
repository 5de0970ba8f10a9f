/*
 * Wraps one SQLite connection: OpenDB must run first, each query method builds SQL text by
 * concatenation and runs it with ExecuteReader, and CloseDB releases the objects. Each call
 * overwrites dbcmd and reader, so CloseDB only closes the latest ones. Identifiers and values go
 * into the text unchanged, so callers quote string values themselves, as DetailsController does.
 */
using System;
using Mono.Data.Sqlite;
using System.Collections;
using System.Data;
using UnityEngine;
using Object = global::System.Object;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class dbAccess
{
    String connection;

    IDbConnection dbcon;

    IDbCommand dbcmd;

    IDataReader reader;
    
    public dbAccess () {}
    
	public virtual void OpenDB (String p)
	{
		// A path such as game.db becomes the connection string URI=file:game.db.
		connection = "URI=file:" + p;
		dbcon = new SqliteConnection(connection);
		dbcon.Open();
	}

	/// <summary>
	/// The reader is always opened; r only decides whether the caller gets it, and with false it is
	/// kept until CloseDB.
	/// </summary>
	public virtual IDataReader BasicQuery (String q, bool r)
	{
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = q;
		reader = dbcmd.ExecuteReader();
		return (!r) ? null : reader;
	}

	/// <summary>
	/// Returns one ArrayList per row with fields in column order; an empty table gives an empty
	/// list.
	/// </summary>
	public virtual ArrayList ReadFullTable (String tableName)
	{
		String query = null;
		query = "SELECT * FROM " + tableName;
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = query;
		reader = dbcmd.ExecuteReader();
		ArrayList temp = new ArrayList();

		while (reader.Read())
		{
			ArrayList row = new ArrayList();

			for (int i = 0; i < reader.FieldCount; i++) row.Add(reader.GetValue(i));

			temp.Add(row);
		}

		return temp;
	}

	public virtual void DeleteTableContents (String tableName)
	{
		String query = null;
		query = "DELETE FROM " + tableName;
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = query;
		reader = dbcmd.ExecuteReader();
	}

	public virtual void CreateTable (String name, Array col, Array colType)
	{
		String query = null;
		// col and colType pair by index and col[0] is read unconditionally, so both need at least
		// one entry; t, [name, score], [TEXT, INT] gives CREATE TABLE t(name TEXT, score INT).
		query = "CREATE TABLE " + name + "(" + col[0] + " " + colType[0];
		for (int i = 1; i < col.length; i++) query = query + ", " + col[i] + " " + colType[i];
		query = query + ")";
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = query;
		reader = dbcmd.ExecuteReader();
	}

	public virtual void InsertIntoSingle (String tableName, String colName, String value)
	{
		String query = null;
		// value is inserted as raw SQL, so a string value must already carry its quotes.
		query = "INSERT INTO " + tableName + "(" + colName + ") " + "VALUES (" + value + ")";
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = query;
		reader = dbcmd.ExecuteReader();
	}

	public virtual void InsertIntoSpecific (String tableName, Array col, Array values)
	{
		String query = null;
		query = "INSERT INTO " + tableName + "(" + col[0];

		for (int i = 1; i < col.length; i++) query = query + ", " + col[i];

		// Columns and values are joined separately, so the statement is valid only when both lists
		// have the same length.
		query = query + ") VALUES (" + values[0];

		for (int j = 1; j < values.length; j++) query = query + ", " + values[j];

		query = query + ")";
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = query;
		reader = dbcmd.ExecuteReader();
	}

	public virtual void InsertInto (String tableName, Array values)
	{
		String query = null;
		// Without a column list, values fill the table's columns in order, e.g. INSERT INTO
		// players VALUES ('a', '0').
		query = "INSERT INTO " + tableName + " VALUES (" + values[0];

		for (int i = 1; i < values.length; i++) query = query + ", " + values[i];

		query = query + ")";
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = query;
		reader = dbcmd.ExecuteReader();
	}

	public virtual Array SingleSelectWhere (String tableName, String itemToSelect, String wCol, String wPar, String wValue)
	{
		String query = null;
		// wPar is the operator, joined without spaces: name, =, 'a' gives WHERE name='a'. Only the
		// first column of each row is collected.
		query = "SELECT " + itemToSelect + " FROM " + tableName + " WHERE " + wCol + wPar + wValue;
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = query;
		reader = dbcmd.ExecuteReader();
		Array temp = new Array();

		while (reader.Read()) temp.Push(reader.GetValue(0));

		return temp;
	}

	public virtual void CloseDB ()
	{
		// The reader is closed before the command is disposed and the connection is closed; dbcon
		// is used unchecked, so OpenDB must have run.
		if (reader != null) reader.Close();
		reader = null;
		if (dbcmd != null) dbcmd.Dispose();
		dbcmd = null;
		dbcon.Close();
		dbcon = null;
	}
}
