// Stand-in for the Microsoft Jet (Access) OLE DB engine, which exists nowhere but on Windows.
// It keeps the System.Data.OleDb names and members that this library calls, and hands every
// statement on to SQLite through Mono.Data.Sqlite. The Data Source of the connection string is
// the SQLite file. What Jet does that the callers rely on is done here too: parameters are
// positional (each ?), whatever name they are given; text columns compare without regard to
// case; COUNTER and IDENTITY columns number their rows by themselves.
using System.Collections;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbException : DbException
	{
		internal OleDbException(string message, Exception inner) : base(message, inner)
		{
		}

		// Engine errors come out as OleDbException, as Jet's do.
		internal static T Run<T>(Func<T> statement)
		{
			try
			{
				return statement();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}
	}

	public static class OleDbSchemaGuid
	{
		public static readonly Guid Tables = Guid.NewGuid();
		public static readonly Guid Foreign_Keys = Guid.NewGuid();
	}

	public sealed class OleDbConnection
	{
		internal readonly SqliteConnection Sqlite;

		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
			jet.ConnectionString = connectionString;
			SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
			sqlite.DataSource = (string)jet["Data Source"];
			Sqlite = new SqliteConnection(sqlite.ConnectionString);
		}

		public void Open()
		{
			OleDbException.Run(() => { Sqlite.Open(); return 0; });
		}

		public void Close()
		{
			Sqlite.Close();
		}

		public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
		{
			return OleDbException.Run(() =>
			{
				DataTable tables = Query("SELECT name AS TABLE_NAME FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%' ORDER BY name");
				if (schema == OleDbSchemaGuid.Tables)
					return tables;
				if (schema != OleDbSchemaGuid.Foreign_Keys)
					throw new ArgumentException("schema");
				DataTable keys = new DataTable("Foreign_Keys");
				foreach (string column in new[] { "FK_TABLE_NAME", "FK_COLUMN_NAME", "PK_TABLE_NAME", "PK_COLUMN_NAME", "FK_NAME", "UPDATE_RULE", "DELETE_RULE" })
					keys.Columns.Add(column, typeof(string));
				foreach (DataRow table in tables.Rows)
				{
					string name = (string)table["TABLE_NAME"];
					foreach (DataRow key in Query("PRAGMA foreign_key_list([" + name + "])").Rows)
						keys.Rows.Add(name, key["from"], key["table"], key["to"], name + "_" + key["id"], key["on_update"], key["on_delete"]);
				}
				return keys;
			});
		}

		private DataTable Query(string sql)
		{
			DataTable result = new DataTable();
			using (SqliteDataAdapter adapter = new SqliteDataAdapter(sql, Sqlite))
				adapter.Fill(result);
			return result;
		}
	}

	public sealed class OleDbParameterCollection
	{
		internal readonly ArrayList Values = new ArrayList();

		public void AddWithValue(string parameterName, object value)
		{
			Values.Add(value);
		}
	}

	public sealed class OleDbCommand
	{
		// A bracketed name, Jet's numbering column types, or a text type.
		private static readonly Regex JetType = new Regex(@"\[[^\]]*\]|\bCOUNTER\b|\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)|\b(VAR)?CHAR\b(\s*\(\s*\d+\s*\))?|\bTEXT\b", RegexOptions.IgnoreCase);

		private readonly string commandText;
		private readonly OleDbConnection connection;
		public readonly OleDbParameterCollection Parameters = new OleDbParameterCollection();

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			commandText = cmdText;
			this.connection = connection;
		}

		public int ExecuteNonQuery()
		{
			return OleDbException.Run(() => ToSqlite().ExecuteNonQuery());
		}

		// The statement in SQLite's words: Jet's column types where a table is made or
		// changed, and the values bound in order, one for each ?.
		internal SqliteCommand ToSqlite()
		{
			string sql = commandText;
			if (Regex.IsMatch(sql, @"^\s*(CREATE|ALTER)\s+TABLE\b", RegexOptions.IgnoreCase))
			{
				sql = JetType.Replace(sql, m =>
					m.Value.StartsWith("[") ? m.Value
					: m.Value.ToUpper() == "COUNTER" ? "INTEGER"
					: m.Value.ToUpper().Contains("IDENTITY") ? ""
					: m.Value + " COLLATE NOCASE");
			}
			SqliteCommand command = new SqliteCommand(sql, connection.Sqlite);
			foreach (object value in Parameters.Values)
				command.Parameters.Add(new SqliteParameter { Value = value });
			return command;
		}
	}

	public sealed class OleDbDataAdapter
	{
		internal readonly SqliteDataAdapter Sqlite = new SqliteDataAdapter();
		public readonly OleDbCommand SelectCommand;

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
		{
			SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
		}

		public int Fill(DataSet dataSet, string srcTable)
		{
			return OleDbException.Run(() => Prepared().Fill(dataSet, srcTable));
		}

		public int Fill(DataSet dataSet)
		{
			return OleDbException.Run(() => Prepared().Fill(dataSet));
		}

		public int Update(DataSet dataSet, string srcTable)
		{
			return OleDbException.Run(() => Prepared().Update(dataSet, srcTable));
		}

		public int Update(DataTable dataTable)
		{
			return OleDbException.Run(() => Prepared().Update(dataTable));
		}

		private SqliteDataAdapter Prepared()
		{
			Sqlite.SelectCommand = SelectCommand.ToSqlite();
			return Sqlite;
		}
	}

	// Lets the adapter's Update write back the rows added, changed and deleted.
	public sealed class OleDbCommandBuilder
	{
		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
			new SqliteCommandBuilder(adapter.Sqlite);
		}
	}
}
