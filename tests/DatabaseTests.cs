/*
 * Integration tests against the database that Database connects to, each writing rows under its
 * own marker artist and deleting them in a finally block. Test parallelization is turned off for
 * the assembly, so tests sharing the songs table and open forms run one at a time.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Sheduler;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DatabaseTests
{
	[Fact]
	public void WritesAndReadsSongsThroughTheShippedConfig()
	{
		Database db = new Database();
		try {
			db.DoInsert("INSERT INTO songs (artist, title, filename) VALUES ('Db Test', 'Plain', 'plain.mp3')");
			long plainId = db.LastRowId;
			Assert.True(plainId > 0);

			// A MySqlCommand is created only to get a parameter collection holding the @title
			// value for DoInsert.
			MySqlParameterCollection values = new MySqlCommand().Parameters;
			values.AddWithValue("@title", "Param");
			db.DoInsert("INSERT INTO songs (artist, title, filename) VALUES ('Db Test', @title, 'param.mp3')", values);
			// The second insert is expected to get the next id, one above the first.
			Assert.Equal(plainId + 1, db.LastRowId);

			DataTable table = db.GetDataTable("SELECT title FROM songs WHERE artist = 'Db Test' ORDER BY id");
			Assert.Equal(new[] { "Plain", "Param" }, new[] { table.Rows[0]["title"], table.Rows[1]["title"] });

			// The using block disposes the reader, which must be closed before the same connection
			// can run the later commands.
			using (MySqlDataReader reader = db.GetDataReader("SELECT filename FROM songs WHERE id = " + db.LastRowId)) {
				Assert.True(reader.Read());
				Assert.Equal("param.mp3", reader.GetString(0));
			}

			// ExecuteNonQuery returns the number of affected rows, which is one for the single
			// matching id.
			Assert.Equal(1, db.ExecuteNonQuery(db.DbCommand("UPDATE songs SET count_played = 3 WHERE id = " + plainId)));
			Assert.Equal(3, db.GetDataTable("SELECT count_played FROM songs WHERE id = " + plainId).Rows[0][0]);
		} finally {
			// DoInsert is used here to run a DELETE, so rows are removed even when an assert
			// fails.
			db.DoInsert("DELETE FROM songs WHERE artist = 'Db Test'");
			db.CloseConnection();
		}
	}

	[Fact]
	public void TransactionsKeepOnlyCommittedRows()
	{
		Database db = new Database();
		try {
			MySqlTransaction rolledBack = db.BeginTransaction();
			db.DoInsert("INSERT INTO songs (artist, filename) VALUES ('Tx Test', 'rolled.mp3')");
			// The rollback discards rolled.mp3, so only the row inserted under the committed
			// transaction should remain.
			db.RollbackTransaction(rolledBack);

			MySqlTransaction committed = db.BeginTransaction();
			db.DoInsert("INSERT INTO songs (artist, filename) VALUES ('Tx Test', 'kept.mp3')");
			db.CommitTransaction(committed);

			DataTable table = db.GetDataTable("SELECT filename FROM songs WHERE artist = 'Tx Test'");
			Assert.Single(table.Rows);
			Assert.Equal("kept.mp3", table.Rows[0][0]);
		} finally {
			db.DoInsert("DELETE FROM songs WHERE artist = 'Tx Test'");
			db.CloseConnection();
		}
	}

	[Fact]
	public void FailedInsertLeavesNoRowId()
	{
		Database db = new Database();
		try {
			db.DoInsert("INSERT INTO songs (artist, filename) VALUES ('Fail Test', 'ok.mp3')");
			Assert.True(db.LastRowId > 0);
			Assert.ThrowsAny<MySqlException>(() => db.DoInsert("INSERT INTO songs (no_such_column) VALUES (1)"));
			// After a failed insert LastRowId is -1, not the id left by the earlier successful
			// insert.
			Assert.Equal(-1, db.LastRowId);
		} finally {
			db.DoInsert("DELETE FROM songs WHERE artist = 'Fail Test'");
			db.CloseConnection();
		}
	}
}
