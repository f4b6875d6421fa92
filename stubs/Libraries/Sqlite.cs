// Replacement for Mono.Data.Sqlite: a thin layer over Microsoft.Data.Sqlite.
using System;
using System.Globalization;
using MS = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
	public class SqliteConnection
	{
		internal readonly MS.SqliteConnection conn;

		public SqliteConnection(string connectionString)
		{
			string path = connectionString;
			foreach (string part in connectionString.Split(';'))
			{
				string p = part.Trim();
				// Only the file path from URI=file: or Data Source= is passed on. Every other key
				// in the connection string is dropped, and pooling is always turned off.
				if (p.StartsWith("URI=file:", StringComparison.OrdinalIgnoreCase)) path = p.Substring(9);
				else if (p.StartsWith("Data Source=", StringComparison.OrdinalIgnoreCase)) path = p.Substring(12);
			}
			conn = new MS.SqliteConnection(new MS.SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
		}

		public void Open() { conn.Open(); }
		public void Close() { conn.Close(); }
		public SqliteCommand CreateCommand() { return new SqliteCommand(null, this); }
	}

	public class SqliteCommand
	{
		readonly MS.SqliteCommand cmd;

		public SqliteCommand(string commandText, SqliteConnection connection)
		{
			cmd = connection.conn.CreateCommand();
			cmd.CommandText = commandText;
		}

		public string CommandText { get { return cmd.CommandText; } set { cmd.CommandText = value; } }
		public MS.SqliteParameterCollection Parameters { get { return cmd.Parameters; } }
		public int ExecuteNonQuery() { return cmd.ExecuteNonQuery(); }
		public SqliteDataReader ExecuteReader() { return new SqliteDataReader(cmd.ExecuteReader()); }
	}

	public class SqliteDataReader
	{
		readonly MS.SqliteDataReader reader;

		internal SqliteDataReader(MS.SqliteDataReader reader) { this.reader = reader; }

		public int FieldCount { get { return reader.FieldCount; } }
		public bool Read() { return reader.Read(); }
		public bool IsDBNull(int i) { return reader.IsDBNull(i); }
		public int GetInt32(int i) { return Convert.ToInt32(reader.GetValue(i), CultureInfo.InvariantCulture); }
		public float GetFloat(int i) { return Convert.ToSingle(reader.GetValue(i), CultureInfo.InvariantCulture); }
		public string GetString(int i) { return reader.GetString(i); }
		public void Close() { reader.Close(); }
	}
}
