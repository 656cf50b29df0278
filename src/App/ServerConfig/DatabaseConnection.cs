/*
 * Opens a SQLite connection in the constructor and runs queries that return open readers; A closes
 * the connection.
 */
using Mono.Data.Sqlite;

namespace App.ServerConfig
{
	public class DatabaseConnection
	{
		private SqliteConnection dbConnection;

		public DatabaseConnection(string connectionString)
		{
			dbConnection = new SqliteConnection(connectionString);
			dbConnection.Open();
		}

		public void A()
		{
			if (dbConnection != null)
			{
				dbConnection.Close();
				// Clearing the field makes a second call to A do nothing.
				dbConnection = null;
			}
		}

		// 执行SQL语句
		public SqliteDataReader a(string sql)
		{
			SqliteCommand cmd = dbConnection.CreateCommand();
			cmd.CommandText = sql;
			// The reader is returned open; the caller reads it and disposes of it.
			return cmd.ExecuteReader();
		}

		// 读整张表
		public SqliteDataReader B(string tableName)
		{
			// The table name is wrapped in double quotes, SQLite's identifier quoting, so names
			// with spaces or reserved words still work.
			return a("SELECT * FROM \"" + tableName + "\"");
		}

		public SqliteDataReader QueryTable(string tableName)
		{
			return B(tableName);
		}
	}
}
