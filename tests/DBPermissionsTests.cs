/*
 * Runs the entry point of DBPermissions.exe against the data folder named by ConfApp, with
 * Logfile.AppDataPath pointed at a temporary folder so the log can be read back. The constructor
 * moves any existing data folder aside; Dispose restores the log path, deletes what the test
 * created and moves the saved folder back. The assertions count messages in the log to tell how
 * far each run got.
 */
using System;
using System.IO;
using IXVOFEN;
using Xunit;

namespace IXVOFEN.Tests
{
	/// <summary>
	/// Runs DBPermissions.exe through its Main on the real shared data folder; a folder that was
	/// there before is set aside and put back. The log goes to a temporary folder.
	/// </summary>
	public class DBPermissionsTests : IDisposable
	{
		private readonly string m_strLogFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		private readonly string m_strAppDataPath = Logfile.AppDataPath;
		/// <summary>
		/// The configured path uses backslashes; they become the platform's separator.
		/// </summary>
		private readonly string m_strDataFolder = new ConfApp("").ConfCommonAppDataPfad.Replace('\\', Path.DirectorySeparatorChar);
		private readonly string m_strSetAside;

		public DBPermissionsTests()
		{
			Logfile.AppDataPath = m_strLogFolder;
			if (Directory.Exists(m_strDataFolder))
			{
				// A GUID suffix keeps the saved name from clashing with any other folder.
				m_strSetAside = m_strDataFolder + "." + Guid.NewGuid();
				Directory.Move(m_strDataFolder, m_strSetAside);
			}
		}

		public void Dispose()
		{
			Logfile.AppDataPath = m_strAppDataPath;
			Directory.Delete(m_strLogFolder, true);
			if (Directory.Exists(m_strDataFolder))
			{
				// The test's folder must be gone first, because Directory.Move throws when the
				// target already exists.
				Directory.Delete(m_strDataFolder, true);
			}
			if (m_strSetAside != null)
			{
				Directory.Move(m_strSetAside, m_strDataFolder);
			}
		}

		private string[] Run()
		{
			// Main takes a string[], so the empty array is wrapped as its single argument.
			typeof(DBPermissions.RightsControl).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
			// The log sits under Daten in the redirected AppDataPath.
			return File.ReadAllLines(Path.Combine(m_strLogFolder, "Daten", "AquaAero.log"));
		}

		[Fact]
		public void Main_GrantsRightsOnItsFolderTheDataFolderAndTheDatabaseAndLogsEachFailure()
		{
			Directory.CreateDirectory(m_strDataFolder);
			File.WriteAllBytes(Path.Combine(m_strDataFolder, "AquaAeroAggregate.mdb"), new byte[0]);

			string strLog = string.Join("\n", Run());

			// Mono has no access control lists: each of the three grants fails and is logged.
			Assert.Equal(3, strLog.Split(new string[] { "Operation is not supported on this platform." }, StringSplitOptions.None).Length - 1);
			Assert.Contains("RightsControl.AddRightToFolder", strLog);
			Assert.Contains("RightsControl.AddRightToFile", strLog);
			Assert.DoesNotContain("not found", strLog);
		}

		[Fact]
		public void Main_MissingDataFolderIsLoggedAndEndsTheRun()
		{
			string strLog = string.Join("\n", Run());

			Assert.Contains("The Folder is not Exist: ", strLog);
			// Only the grant on the program's own folder, which comes before the data folder
			// check, is attempted.
			Assert.Equal(1, strLog.Split(new string[] { "Operation is not supported" }, StringSplitOptions.None).Length - 1);
		}

		[Fact]
		public void Main_MissingDatabaseFileIsLoggedAndEndsTheRun()
		{
			Directory.CreateDirectory(m_strDataFolder);

			string strLog = string.Join("\n", Run());

			Assert.Contains("The file is not found: ", strLog);
			// The missing-file message is the last thing logged, so the run stops there.
			Assert.EndsWith("AquaAeroAggregate.mdb", strLog);
			Assert.DoesNotContain("RightsControl.AddRightToFile", strLog);
		}
	}
}
