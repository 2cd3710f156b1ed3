/*
 * Opens one MySQL connection per instance and runs SQL text on it. The first constructor call
 * reads the connection string from config.ini into a static field that later instances reuse. The
 * insert methods store the new row's id in LastRowId. CloseConnection closes and disposes the
 * connection, and the finalizer disposes it if the caller never does.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace Sheduler
{
	internal class Database
	{
		public MySqlConnection Connection;
		/// <summary>
		/// Static, so it is shared by every instance and filled only once.
		/// </summary>
		public static string connString;
		public long LastRowId = -1;

		public Database()
		{
			if (string.IsNullOrEmpty(connString)) {
				IniFile inif = new IniFile("config.ini");
				// "?" becomes "=" and a ";" is appended, so "server?localhost" becomes
				// "server=localhost;".
				connString = inif.IniReadValue("config", "ConnectionString").Replace("?", "=") + ";";
			}

			Connection = new MySqlConnection();
			Connection.ConnectionString = connString;
			Connection.Open();
		}

		public void CloseConnection()
		{
			if (Connection != null) {
				if (Connection.State == ConnectionState.Open) {
					Connection.Close();
				}
				Connection.Dispose();
			}
		}

		public DataTable GetDataTable(string Sql)
		{
			MySqlCommand cmd = new MySqlCommand();
			cmd.Connection = Connection;
			cmd.CommandText = Sql;
			cmd.Prepare();

			MySqlDataReader dr = cmd.ExecuteReader();

			DataTable dataTable = new DataTable();
			// Load reads every row, so the reader and command can be disposed before returning.
			dataTable.Load(dr);

			cmd.Dispose();
			dr.Dispose();
			return dataTable;
		}

		public MySqlDataReader GetDataReader(string Sql)
		{
			MySqlCommand cmd = new MySqlCommand();
			cmd.Connection = Connection;
			cmd.CommandText = Sql;
			cmd.Prepare();

			// The caller owns the open reader and must dispose it before running another command
			// on this connection.
			return cmd.ExecuteReader();
		}

		public int DoInsert(string Sql)
		{
			// Reset first, so a failed insert leaves -1 rather than an older id.
			LastRowId = -1;

			MySqlCommand cmd = new MySqlCommand();
			cmd.Connection = Connection;
			cmd.CommandText = Sql;
			cmd.Prepare();
			int returnval = cmd.ExecuteNonQuery();
			LastRowId = cmd.LastInsertedId;
			cmd.Dispose();

			return returnval;
		}

		public int DoInsert(string Sql, MySqlParameterCollection Params)
		{
			LastRowId = -1;
			MySqlCommand cmd = new MySqlCommand();
			cmd.Connection = Connection;
			cmd.CommandText = Sql;
			
			foreach (MySqlParameter parameter in Params) {
				cmd.Parameters.Add(parameter);
			}

			cmd.Prepare();
			int returnval = cmd.ExecuteNonQuery();
			LastRowId = cmd.LastInsertedId;
			cmd.Dispose();

			return returnval;
		}

		public MySqlCommand DbCommand(string sql)
		{
			return new MySqlCommand(sql, Connection);
		}

		public int ExecuteNonQuery(MySqlCommand Command)
		{
			// Rebinds the command to this instance's connection, whatever it was built with.
			Command.Connection = Connection;
			return Command.ExecuteNonQuery();
		}

		public MySqlTransaction BeginTransaction()
		{
			return Connection.BeginTransaction();
		}

		public void CommitTransaction(MySqlTransaction trans)
		{
			trans.Commit();
		}

		public void RollbackTransaction(MySqlTransaction trans)
		{
			trans.Rollback();
		}

		~Database()
		{
			if (Connection != null) {
				Connection.Dispose();
			}
		}
	}
}
