// Stands in for Mono.Data.Sqlite: hands on to Microsoft.Data.Sqlite, with Mono's strict typed getters.
using System;
using System.Text;
using MS = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
	public class SqliteConnection : IDisposable
	{
		internal readonly MS.SqliteConnection inner;

		// Mono's "URI=file:<path>" (or "Data Source=<path>"); other keys are ignored.
		public SqliteConnection(string connectionString)
		{
			string path = null;
			foreach (string part in connectionString.Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq < 0) continue;
				string k = part.Substring(0, eq).Trim().ToLowerInvariant(), v = part.Substring(eq + 1).Trim();
				if (k == "uri") path = v.StartsWith("file://") ? v.Substring(7) : (v.StartsWith("file:") ? v.Substring(5) : v);
				else if (k == "data source" || k == "datasource") path = v;
			}
			inner = new MS.SqliteConnection(new MS.SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
		}

		public void Open() { inner.Open(); }
		public void Close() { inner.Close(); }
		public void Dispose() { inner.Dispose(); }
		public SqliteCommand CreateCommand() { return new SqliteCommand { Connection = this }; }
	}

	public class SqliteCommand : IDisposable
	{
		internal readonly MS.SqliteCommand inner = new MS.SqliteCommand();
		SqliteConnection conn;

		public string CommandText { get { return inner.CommandText; } set { inner.CommandText = value; } }
		public SqliteConnection Connection { get { return conn; } set { conn = value; inner.Connection = value == null ? null : value.inner; } }
		/// <summary>
		/// Only reading is offered: this stub has no ExecuteNonQuery or ExecuteScalar, which Mono's
		/// SqliteCommand provides.
		/// </summary>
		public SqliteDataReader ExecuteReader() { return new SqliteDataReader(inner.ExecuteReader()); }
		public void Dispose() { inner.Dispose(); }
	}

	public class SqliteDataReader : IDisposable
	{
		readonly MS.SqliteDataReader r;

		internal SqliteDataReader(MS.SqliteDataReader reader) { r = reader; }

		public bool Read() { return r.Read(); }
		public int FieldCount { get { return r.FieldCount; } }

		// As Mono: the storage class of the value in this row must suit the getter (NULL never does), else InvalidCastException.
		object Value(int i, bool integer, bool real, bool text)
		{
			object v = r.GetValue(i);
			if ((integer && v is long) || (real && v is double) || (text && (v is string || v is byte[]))) return v;
			throw new InvalidCastException();
		}

		public int GetInt32(int i) { return (int)(long)Value(i, true, false, false); }
		public bool GetBoolean(int i) { return (long)Value(i, true, false, false) != 0; }
		public float GetFloat(int i) { return Convert.ToSingle(Value(i, true, true, false)); }

		public string GetString(int i)
		{
			object v = Value(i, false, false, true);
			return v as string ?? Encoding.UTF8.GetString((byte[])v);
		}

		public void Close() { r.Close(); }
		public void Dispose() { r.Dispose(); }
	}
}
