/*
 * Runs SQL against an OLE DB data source for derived classes, returning success as a bool and
 * keeping the failure text in LastError instead of throwing. The constructor builds one connection
 * per instance, while provider, folder and file name sit in static fields shared by all instances.
 * Reads fill a caller's DataSet through a data adapter, and writes run one command inside a
 * transaction. getSqlClose and setSqlClose close the connection after each call, but getSql and
 * setSql leave it open, so DbClose must run before the next open.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace IXVOFEN
{
	public class DataDb
	{
		//--- Generic members used in GetSql and SetSql methods
		private static string m_strFileName;
		private static string m_strFilePath;
		private static string m_strProvider;
		protected string m_strLastError;
		private OleDbConnection m_odbConnection;

		// ================================================= Constructor
		public DataDb( string strFileName, string strFilePath, string strProvider )
		{
			m_strFileName = strFileName;
			m_strFilePath = strFilePath;
			m_strProvider = strProvider;
			// Example: path C:\data and file a.mdb give Data Source=C:\data\a.mdb; the backslash
			// is added here.
			string strConnection = ( "Provider=" + m_strProvider + ";" );
			strConnection += ( "Data Source=" + m_strFilePath + @"\" + m_strFileName + ";" );
			try
			{
				// Cleared only here and never reset on success, so check each bool result before
				// reading LastError.
				m_strLastError = "";
				m_odbConnection = new OleDbConnection( strConnection );
			}
			catch ( Exception e )
			{
				m_strLastError = ( e.Message + e.Source + e.StackTrace );
			}
		}

		/// <summary>
		/// Releases the connection at collection, since the class does not implement IDisposable.
		/// </summary>
		~DataDb()
		{
			if ( m_odbConnection != null )
			{
				m_odbConnection.Dispose();
			}
		}

		protected bool DbClose()
		{
			bool blnRetVal = false;
			try
			{
				m_odbConnection.Close();
				blnRetVal = true;
			}
			catch ( Exception e )
			{
				m_strLastError = ( e.Message + e.Source + e.StackTrace );
			}
			return blnRetVal;
		}

		protected bool DbOpen()
		{
			bool blnRetVal = false;
			try
			{
				// Opening a connection that is already open throws, which is caught and reported
				// as false.
				m_odbConnection.Open();
				blnRetVal = true;
			}
			catch ( Exception e )
			{
				m_strLastError = ( e.Message + e.Source + e.StackTrace );
			}
			return blnRetVal;
		}

		/// <summary>
		/// The connection is closed in finally whether or not the fill succeeded.
		/// </summary>
		protected bool getSqlClose( string strSql, ref DataSet ds )
		{
			bool blnRetVal = false;

			if ( DbOpen() )
			{
				try
				{
					OleDbDataAdapter da = new OleDbDataAdapter( strSql, m_odbConnection );
					da.Fill( ds );
					blnRetVal = true;
				}
				catch ( Exception e )
				{
					m_strLastError = ( e.Message + e.Source + e.StackTrace );
				}
				finally
				{
					DbClose();
				}
			}
			return blnRetVal;
		}

		protected bool setSqlClose( string strSql )
		{
			bool blnRetVal = false;

			if ( DbOpen() )
			{
				OleDbCommand cmd = m_odbConnection.CreateCommand();
				// The transaction is attached to the command below, as OLE DB rejects a command
				// without it while a local transaction is open.
				OleDbTransaction tran = m_odbConnection.BeginTransaction();
				cmd.Connection = m_odbConnection;
				cmd.Transaction = tran;

				try
				{
					cmd.CommandText = strSql;
					cmd.ExecuteNonQuery();
					tran.Commit();
					blnRetVal = true;
				}
				catch ( Exception e )
				{
					m_strLastError = ( e.Message + e.Source + e.StackTrace + "- Rollback executed - SQL: " + strSql );
					try
					{
						// A failed rollback replaces the error text only while the transaction
						// still has a connection.
						tran.Rollback();
					}
					catch ( OleDbException ex )
					{
						if ( tran.Connection != null )
						{
							m_strLastError = ( ex.Message + ex.Source + ex.StackTrace + "- Rollback not executed - SQL: " + strSql );
						}
					}
				}
				finally
				{
					DbClose();
				}
			}
			return blnRetVal;
		}

		/// <summary>
		/// Like getSqlClose but leaves the connection open after the fill.
		/// </summary>
		protected bool getSql( string strSql, ref DataSet ds )
		{
			bool blnRetVal = false;

			if ( DbOpen() )
			{
				try
				{
					OleDbDataAdapter da = new OleDbDataAdapter( strSql, m_odbConnection );
					da.Fill( ds );
					blnRetVal = true;
				}
				catch ( Exception e )
				{
					m_strLastError = ( e.Message + e.Source + e.StackTrace );
				}
			}
			return blnRetVal;
		}

		/// <summary>
		/// Like setSqlClose without the closing step.
		/// </summary>
		protected bool setSql( string strSql )
		{
			bool blnRetVal = false;

			if ( DbOpen() )
			{
				OleDbCommand cmd = m_odbConnection.CreateCommand();
				OleDbTransaction tran = m_odbConnection.BeginTransaction();
				cmd.Connection = m_odbConnection;
				cmd.Transaction = tran;

				try
				{
					cmd.CommandText = strSql;
					cmd.ExecuteNonQuery();
					tran.Commit();
					blnRetVal = true;
				}
				catch ( Exception e )
				{
					m_strLastError = ( e.Message + e.Source + e.StackTrace + "- Rollback executed - SQL: " + strSql );
					try
					{
						tran.Rollback();
					}
					catch ( OleDbException ex )
					{
						if ( tran.Connection != null )
						{
							m_strLastError = ( ex.Message + ex.Source + ex.StackTrace + "- Rollback not executed - SQL: " + strSql );
						}
					}
				}
			}
			return blnRetVal;
		}

		//============================================================ Public properties
		public static string Provider
		{
			get { return m_strProvider; }
			set { m_strProvider = value; }
		}

		public string Connection
		{
			get { return m_odbConnection.ConnectionString; }
		}

		public string LastError
		{
			get { return m_strLastError; }
		}
	}
}
