// Stand-in for System.Data.OleDb, compiled into IXVOFEN.dll in builds off Windows, where Mono has
// no OLE DB. It holds only the members that DataDb calls and hands the work on to SQLite through
// Mono.Data.Sqlite: the Data Source of the connection string names the SQLite file (backslashes
// stand for path separators), the Provider is not used, and a missing file is not created, as
// with OLE DB. An SQLite error comes out as an OleDbException.
using System;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal class OleDbConnection : IDisposable
	{
		private readonly string m_strConnectionString;
		internal readonly SqliteConnection m_Connection;

		public OleDbConnection(string strConnectionString)
		{
			m_strConnectionString = strConnectionString;
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = strConnectionString;
			SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
			sqlite.DataSource = ((string)builder["Data Source"]).Replace('\\', '/');
			sqlite.FailIfMissing = true;
			m_Connection = new SqliteConnection(sqlite.ConnectionString);
		}

		public string ConnectionString
		{
			get { return m_strConnectionString; }
		}

		public void Open()
		{
			if (m_Connection.State != ConnectionState.Closed)
			{
				throw new InvalidOperationException("The connection is already open.");
			}
			OleDbException.Run(m_Connection.Open);
		}

		public void Close()
		{
			m_Connection.Close();
		}

		public void Dispose()
		{
			m_Connection.Dispose();
		}

		public OleDbCommand CreateCommand()
		{
			return new OleDbCommand(this);
		}

		public OleDbTransaction BeginTransaction()
		{
			return new OleDbTransaction(this, OleDbException.Run(() => m_Connection.BeginTransaction()));
		}
	}

	internal class OleDbCommand
	{
		private readonly SqliteCommand m_Command = new SqliteCommand();

		internal OleDbCommand(OleDbConnection connection)
		{
			Connection = connection;
		}

		public OleDbConnection Connection
		{
			set { m_Command.Connection = value.m_Connection; }
		}

		public OleDbTransaction Transaction
		{
			set { m_Command.Transaction = value.m_Transaction; }
		}

		public string CommandText
		{
			set { m_Command.CommandText = value; }
		}

		public int ExecuteNonQuery()
		{
			return OleDbException.Run(() => m_Command.ExecuteNonQuery());
		}
	}

	internal class OleDbTransaction
	{
		private readonly OleDbConnection m_Connection;
		internal readonly SqliteTransaction m_Transaction;

		internal OleDbTransaction(OleDbConnection connection, SqliteTransaction transaction)
		{
			m_Connection = connection;
			m_Transaction = transaction;
		}

		/// <summary>
		/// Null once the transaction has been committed or rolled back.
		/// </summary>
		public OleDbConnection Connection
		{
			get { return m_Transaction.Connection != null ? m_Connection : null; }
		}

		public void Commit()
		{
			OleDbException.Run(m_Transaction.Commit);
		}

		public void Rollback()
		{
			OleDbException.Run(m_Transaction.Rollback);
		}
	}

	internal class OleDbDataAdapter
	{
		private readonly SqliteDataAdapter m_Adapter;

		public OleDbDataAdapter(string strSql, OleDbConnection connection)
		{
			m_Adapter = new SqliteDataAdapter(strSql, connection.m_Connection);
		}

		public int Fill(DataSet ds)
		{
			return OleDbException.Run(() => m_Adapter.Fill(ds));
		}
	}

	internal class OleDbException : DbException
	{
		private OleDbException(SqliteException e) : base(e.Message, e)
		{
			Source = e.Source;
		}

		internal static T Run<T>(Func<T> call)
		{
			try
			{
				return call();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e);
			}
		}

		internal static void Run(Action call)
		{
			Run(() => { call(); return 0; });
		}
	}
}
