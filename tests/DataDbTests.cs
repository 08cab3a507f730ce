/*
 * Tests DataDb on an empty Aggregate.mdb in a temporary folder through a subclass that exposes its
 * protected members. Off Windows, the OleDb classes of stubs/OleDb.cs pass the SQL to SQLite,
 * which treats the empty file as an empty database. Methods ending in Close open and close the
 * connection on each call; the others leave it open until DbClose.
 */
using System;
using System.Data;
using System.IO;
using IXVOFEN;
using Xunit;

namespace IXVOFEN.Tests
{
	public class DataDbTests : IDisposable
	{
		private readonly string m_strFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

		/// <summary>
		/// The main program reaches the protected members through subclasses such as this one.
		/// </summary>
		private class AggregateDb : DataDb
		{
			/// <summary>
			/// The provider is fixed; with SQLite it is not used, only the Data Source is.
			/// </summary>
			public AggregateDb(string strFileName, string strFilePath) : base(strFileName, strFilePath, "Microsoft.Jet.OLEDB.4.0")
			{
			}

			public bool Write(string strSql) { return setSqlClose(strSql); }
			public bool WriteOpen(string strSql) { return setSql(strSql); }
			public bool Read(string strSql, ref DataSet ds) { return getSqlClose(strSql, ref ds); }
			public bool ReadOpen(string strSql, ref DataSet ds) { return getSql(strSql, ref ds); }
			public bool Close() { return DbClose(); }
		}

		public DataDbTests()
		{
			// The file must exist, because opening never creates a missing one.
			File.WriteAllBytes(Path.Combine(m_strFolder, "Aggregate.mdb"), new byte[0]);
		}

		public void Dispose()
		{
			Directory.Delete(m_strFolder, true);
		}

		private static int Count(AggregateDb db)
		{
			DataSet ds = new DataSet();
			// LastError is the failure message, so a broken read shows its cause.
			Assert.True(db.Read("SELECT * FROM Aggregat", ref ds), db.LastError);
			return ds.Tables[0].Rows.Count;
		}

		[Fact]
		public void SetSqlCloseAndGetSqlClose_WriteRowsAndReadThemBack()
		{
			AggregateDb db = new AggregateDb("Aggregate.mdb", m_strFolder);

			Assert.True(db.Write("CREATE TABLE Aggregat (Name TEXT, Leistung DOUBLE)"), db.LastError);
			Assert.True(db.Write("INSERT INTO Aggregat VALUES ('Gebläse 1', 7.5)"), db.LastError);

			DataSet ds = new DataSet();
			Assert.True(db.Read("SELECT Name, Leistung FROM Aggregat", ref ds), db.LastError);
			Assert.Equal("Gebläse 1", ds.Tables[0].Rows[0]["Name"]);
			Assert.Equal(7.5, Convert.ToDouble(ds.Tables[0].Rows[0]["Leistung"]));
			// Success leaves LastError empty rather than null.
			Assert.Equal("", db.LastError);
		}

		[Fact]
		public void GetSqlAndSetSql_LeaveTheConnectionOpenUntilDbClose()
		{
			AggregateDb db = new AggregateDb("Aggregate.mdb", m_strFolder);
			DataSet ds = new DataSet();

			Assert.True(db.WriteOpen("CREATE TABLE Aggregat (Name TEXT)"), db.LastError);
			// The connection that WriteOpen left open makes this open fail; the Open of
			// OleDbConnection throws when the connection is not closed.
			Assert.False(db.ReadOpen("SELECT * FROM Aggregat", ref ds));
			Assert.True(db.Close());
			Assert.True(db.ReadOpen("SELECT * FROM Aggregat", ref ds), db.LastError);
			Assert.True(db.Close());
		}

		[Fact]
		public void SetSqlClose_FailingStatementRollsBackWithItsSqlInLastError()
		{
			AggregateDb db = new AggregateDb("Aggregate.mdb", m_strFolder);
			Assert.True(db.Write("CREATE TABLE Aggregat (Name TEXT NOT NULL)"), db.LastError);
			// The NULL row breaks NOT NULL after 'A' has been inserted, so only a rollback removes
			// 'A'.
			string strSql = "INSERT INTO Aggregat SELECT 'A' UNION ALL SELECT NULL";

			Assert.False(db.Write(strSql));

			Assert.EndsWith("- Rollback executed - SQL: " + strSql, db.LastError);
			// No rows remain, which shows the rollback also undid the valid first row.
			Assert.Equal(0, Count(db));
		}

		[Fact]
		public void GetSqlClose_FailedOpenGivesFalseAndLastError()
		{
			// The folder "fehlt" is never created, so opening fails.
			AggregateDb db = new AggregateDb("Aggregate.mdb", Path.Combine(m_strFolder, "fehlt"));
			DataSet ds = new DataSet();

			Assert.False(db.Read("SELECT 1", ref ds));
			Assert.NotEqual("", db.LastError);
		}
	}
}
