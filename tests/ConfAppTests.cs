/*
 * Tests ConfApp using a fresh temporary folder for each test, which Dispose deletes. readParameter
 * is run in a second application domain that gets a config file written here and passes its
 * results back as strings. The save methods are checked on config files written under the names
 * ConfApp reports. The assembly attribute stops test classes from running in parallel, so those
 * that change Logfile.AppDataPath, the thread culture or the shared data folder never overlap with
 * other tests.
 */
using System;
using System.IO;
using System.Xml;
using IXVOFEN;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXVOFEN.Tests
{
	public class ConfAppTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own folder.
		/// </summary>
		private readonly string m_strFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

		public void Dispose()
		{
			Directory.Delete(m_strFolder, true);
		}

		/// <summary>
		/// readParameter reads the running program's own config file, so it runs in an application
		/// domain whose config file is one written here.
		/// </summary>
		public class Reader : MarshalByRefObject
		{
			public string[] Read()
			{
				// The path is empty because readParameter reads the config file of the domain it
				// runs in.
				ConfApp conf = new ConfApp("");
				bool bOk = conf.readParameter();
				// Seven entries in a fixed order, with the bool as "True" or "False"; a string
				// array can cross the domain boundary where the ConfApp object itself would not.
				return new string[] { bOk.ToString(), conf.ConfDbProvider, conf.ConfDbNameAggregate, conf.Sprachauswahl, conf.HelpFile, conf.HelpFile_English, conf.LastError };
			}
		}

		private string[] ReadParameter(string strSettings)
		{
			string strConfig = Path.Combine(m_strFolder, "program.exe.config");
			File.WriteAllText(strConfig, "<?xml version=\"1.0\"?><configuration><appSettings>" + strSettings + "</appSettings></configuration>");
			AppDomainSetup setup = new AppDomainSetup();
			// The new domain shares the test's base folder so it can load the test and library
			// assemblies.
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = strConfig;
			AppDomain domain = AppDomain.CreateDomain("ConfApp", null, setup);
			try
			{
				// Reader derives from MarshalByRefObject, so this returns a proxy and Read runs
				// inside the new domain.
				Reader reader = (Reader)domain.CreateInstanceAndUnwrap(typeof(Reader).Assembly.FullName, typeof(Reader).FullName);
				return reader.Read();
			}
			finally
			{
				// Unloading in finally removes the domain even when Read throws.
				AppDomain.Unload(domain);
			}
		}

		/// <summary>
		/// Four of the five keys; each test adds DbName_Aggregate itself or leaves it out.
		/// </summary>
		private const string c_strSettings = "<add key=\"Provider\" value=\"Microsoft.Jet.OLEDB.4.0\"/><add key=\"Language\" value=\"englisch\"/><add key=\"HelpFile\" value=\"Hilfe.chm\"/><add key=\"HelpFile_e\" value=\"Help.chm\"/>";

		[Fact]
		public void ReadParameter_ReadsTheFiveSettingsOfTheProgramsConfig()
		{
			string[] astrResult = ReadParameter(c_strSettings + "<add key=\"DbName_Aggregate\" value=\"Aggregate.mdb\"/>");

			// LastError stays null after a successful read.
			Assert.Equal(new string[] { "True", "Microsoft.Jet.OLEDB.4.0", "Aggregate.mdb", "englisch", "Hilfe.chm", "Help.chm", null }, astrResult);
		}

		[Fact]
		public void ReadParameter_EmptyDatabaseNameGivesTheBuiltInName()
		{
			string[] astrResult = ReadParameter(c_strSettings + "<add key=\"DbName_Aggregate\" value=\"\"/>");

			Assert.Equal("True", astrResult[0]);
			// An empty value falls back to this built-in name instead of failing.
			Assert.Equal("AquaAeroAggregate.mdb", astrResult[2]);
		}

		[Fact]
		public void ReadParameter_MissingKeyGivesFalseAndLastError()
		{
			string[] astrResult = ReadParameter(c_strSettings);

			Assert.Equal("False", astrResult[0]);
			Assert.Contains("DbName_Aggregate", astrResult[6]);
			// The message names the program's config file and, per the line above, the missing
			// key.
			Assert.StartsWith("Die Konfigurationsdatei (Aqua Aero.exe.config) wurde nicht gefunden", astrResult[6]);
		}

		private void WriteConfig(string strName)
		{
			// Both files start as deutsch, so finding englisch afterwards shows that each save
			// wrote its own file.
			File.WriteAllText(Path.Combine(m_strFolder, strName), "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"Language\" value=\"deutsch\"/></appSettings></configuration>");
		}

		private string ReadLanguage(string strName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(m_strFolder, strName));
			return doc.SelectSingleNode("configuration/appSettings/add[@key='Language']/@value").Value;
		}

		[Fact]
		public void SaveSprachauswahl_RewritesTheLanguageOfProgramAndUpdater()
		{
			ConfApp conf = new ConfApp(m_strFolder);
			WriteConfig(conf.AppKonfiguration);
			WriteConfig(conf.AppKonfigurationUpdater);
			conf.Sprachauswahl = "englisch";

			Assert.True(conf.saveSprachauswahl());
			Assert.True(conf.saveSprachauswahlUpdater());

			Assert.Equal("englisch", ReadLanguage(conf.AppKonfiguration));
			Assert.Equal("englisch", ReadLanguage(conf.AppKonfigurationUpdater));
		}

		[Fact]
		public void SaveSprachauswahl_MissingFileGivesFalseAndLastError()
		{
			ConfApp conf = new ConfApp(m_strFolder);
			conf.Sprachauswahl = "englisch";

			// Only the updater's config is missing here; the save reports false and names that
			// file in LastError.
			Assert.False(conf.saveSprachauswahlUpdater());
			Assert.Contains("AeroUpdater.exe.config", conf.LastError);
		}
	}
}
