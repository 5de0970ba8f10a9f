/*
 * Drives a dbAccess object against a fresh file in the temp folder through every call, from
 * creating a table to closing the database. Values go in as SQL literal text, so strings carry
 * their own quotes. The assertions then pin what comes back: integer columns read as long, a
 * column left out reads as DBNull, and a query asked for without a reader gives null.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using Xunit;
using Array = UnityScript.Lang.Array;

public class DbAccessTests
{
    [Fact]
    public void EveryCallWorksOnARealFile ()
    {
        dbAccess db = new dbAccess();
        db.OpenDB(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        db.CreateTable("players", new Array("name", "score"), new Array("text", "integer"));
        db.InsertInto("players", new Array("'Ann'", "5"));
        // Only the name is given here, so row 2 checks the left-out score coming back as DBNull.
        db.InsertIntoSingle("players", "name", "'Bob'");
        // The columns are listed out of table order, yet the row reads back as name then score.
        db.InsertIntoSpecific("players", new Array("score", "name"), new Array("7", "'Cy'"));

        ArrayList rows = db.ReadFullTable("players");
        Assert.Equal(new object[] { "Ann", 5L }, ((ArrayList)rows[0]).ToArray());
        Assert.Equal(new object[] { "Bob", DBNull.Value }, ((ArrayList)rows[1]).ToArray());
        Assert.Equal(new object[] { "Cy", 7L }, ((ArrayList)rows[2]).ToArray());
        Assert.Equal(new object[] { "Ann", "Cy" }, db.SingleSelectWhere("players", "name", "score", ">", "1").ToArray());
        Assert.Equal(new object[] { 7L }, db.SingleSelectWhere("players", "score", "name", "=", "'Cy'").ToArray());

        // With false the query runs but no reader is returned; the true call below does return
        // one.
        Assert.Null(db.BasicQuery("SELECT name FROM players", false));
        db.DeleteTableContents("players");
        Assert.Empty(db.ReadFullTable("players"));
        IDataReader reader = db.BasicQuery("SELECT count(*) FROM players", true);
        Assert.True(reader.Read());
        Assert.Equal(0L, reader.GetInt64(0));

        db.CloseDB();
        // The reader from the count query was left open, and the assertion checks that CloseDB
        // closed it too.
        Assert.True(reader.IsClosed);
    }
}
