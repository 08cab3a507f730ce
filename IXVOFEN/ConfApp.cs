/*
 * Holds the application's settings: readParameter fills the provider, aggregate database name,
 * language and help file names from the running program's appSettings. The two save methods write
 * the language choice back into the main and updater config files by editing their XML. The fields
 * behind the read-only properties stay null until readParameter has run. No method throws on
 * failure: each returns false and leaves the message in LastError, which keeps only the latest
 * error.
 */
using System;
using System.Xml;
using System.Configuration;

namespace IXVOFEN
{
	public class ConfApp
	{
		#region Declaration for DLL
		private string m_strLastError;
		private string m_strProvider;
		private string m_strDbName_Aggregate;
		
		private string m_strAppPath;

		private string m_strLanguage;
		
		private string m_strHelpFile;
		private string m_strHelpFile_e;
		
		
		private const string c_strDbName_Aggregate = "AquaAeroAggregate.mdb";
		
		/// <summary>
		/// Static, so it is computed once when the type is first used and shared by every instance:
		/// the common application data folder plus a fixed subfolder.
		/// </summary>
		private static string m_strAppDataPath =
			Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
			+ "\\IxvoFen\\AQUA AERO 3";
		
		#endregion

		#region constants
		private const string c_strConfigApp = "Aqua Aero.exe.config";

		private const string c_strConfigAppUpdater = "AeroUpdater.exe.config";
		
		private const string c_IxvoFenURL = "http://vendor.example/";
		private const string c_txtFileVersion = "version.txt";
		private const string c_IxvoFenUpdateFolderURL = "http://vendor.example/downloads/AeroUpdates/";
		private const string c_AquaAeroUpdaterName = "AeroUpdater";

		#endregion constants
		
		#region property-routines
		
		public string LastError
		{
			get
			{
				return m_strLastError;
			}
		}
		
		public string ConfDbProvider
		{
			get
			{
				return m_strProvider;
			}
		}

		public string ConfAppPfad
		{
			get
			{
				return m_strAppPath;
			}
		}
		
		public string ConfCommonAppDataPfad
		{
			get
			{
				return m_strAppDataPath;
			}
		}
		
		public string ConfDbNameAggregate
		{
			get
			{
				return m_strDbName_Aggregate;
			}
		}
		
		public string Sprachauswahl
		{
			get
			{
				return m_strLanguage;
			}
			set
			{
				m_strLanguage = value;
			}
		}
		
		public string HelpFile
		{
			get
			{
				return m_strHelpFile;
			}
		}
		
		public string HelpFile_English
		{
			get
			{
				return m_strHelpFile_e;
			}
		}
		
		public string AppKonfiguration
		{
			get
			{
				return c_strConfigApp;
			}
		}
		
		public string AppKonfigurationUpdater
		{
			get
			{
				return c_strConfigAppUpdater;
			}
		}
		
		public string IxvoFenURL
		{
			get
			{
				return c_IxvoFenURL;
			}
		}
		
		public string TxtFileVersion
		{
			get
			{
				return c_txtFileVersion;
			}
		}
		
		public string IxvoFenUpdateFolderURL
		{
			get
			{
				return c_IxvoFenUpdateFolderURL;
			}
		}
		
		public string AquaAeroUpdaterName
		{
			get
			{
				return c_AquaAeroUpdaterName;
			}
		}
		#endregion property-routines

		#region constructors
		/// <summary>
		/// The path is stored as given; the save methods append a backslash and a file name, so it
		/// should name the folder without a trailing separator.
		/// </summary>
		public ConfApp(string strAppPath)
		{
			m_strAppPath = strAppPath;
		}
		#endregion constructors
		
		#region pub methods
		/// <summary>
		/// Reads through AppSettingsReader, which uses the current process's own config file, not a
		/// file under ConfAppPfad. A key that is missing makes GetValue throw, so the whole read
		/// fails and later fields keep their old values.
		/// </summary>
		public bool readParameter()
		{
			bool bOk = true;
			try
			{
				AppSettingsReader myAppReader = new AppSettingsReader();

				m_strProvider = (string)myAppReader.GetValue("Provider", typeof(System.String));
				m_strDbName_Aggregate = (string)myAppReader.GetValue("DbName_Aggregate", typeof(System.String));
				m_strLanguage = (string)myAppReader.GetValue("Language", typeof(System.String));
				m_strHelpFile = (string)myAppReader.GetValue("HelpFile", typeof(System.String));
				m_strHelpFile_e = (string)myAppReader.GetValue("HelpFile_e", typeof(System.String));
				
			}
			catch (Exception e)
			{
				// This message always names the main config file, whatever the cause; the
				// exception text is appended in parentheses.
				m_strLastError = "Die Konfigurationsdatei (Aqua Aero.exe.config)" +
					" wurde nicht gefunden oder enthält fehlerhafte Einträge! (" + e.Message + ")";
				bOk = false;
			}
			if (bOk)
			{
				// Only an empty value gets the built-in default name; a present, non-empty value
				// is kept as is.
				if (m_strDbName_Aggregate == "")
				{
					m_strDbName_Aggregate = c_strDbName_Aggregate;
				}
			}
			
			return bOk;
		}
		
		public bool saveSprachauswahl()
		{
			// Sprachauswahl must be set before calling, since its current in-memory value is what
			// gets written.
			string strConfigFile = ConfAppPfad + "\\" + c_strConfigApp;
			bool bOk = true;
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(strConfigFile);

				// set a value
				XmlNode xmlNodeLanguage = xmlDoc.DocumentElement.SelectNodes("appSettings/add[@key='Language']")[0];
				
				// Updates the first appSettings entry keyed Language. If none exists, the lookup
				// gives no node, the assignment throws, and the catch returns false without
				// saving.
				xmlNodeLanguage.Attributes["value"].Value = Sprachauswahl;
				
				xmlDoc.Save(strConfigFile);
			}
			catch (Exception e)
			{
				m_strLastError = e.Message;
				bOk = false;
			}
			return bOk;
		}
		
		/// <summary>
		/// Same edit as saveSprachauswahl, but on the updater's config file in the same folder.
		/// </summary>
		public bool saveSprachauswahlUpdater()
		{
			string strConfigFile = ConfAppPfad + "\\" + c_strConfigAppUpdater;
			bool bOk = true;
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(strConfigFile);

				// set a value
				XmlNode xmlNodeLanguage = xmlDoc.DocumentElement.SelectNodes("appSettings/add[@key='Language']")[0];
				
				xmlNodeLanguage.Attributes["value"].Value = Sprachauswahl;
				
				xmlDoc.Save(strConfigFile);
			}
			catch (Exception e)
			{
				m_strLastError = e.Message;
				bOk = false;
			}
			return bOk;
		}
		#endregion pub methods
	}
}
