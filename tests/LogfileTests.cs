/*
 * Checks that DocumentInLogFile writes timestamped lines to Daten/AquaAero.log under the given
 * folder, and that a log already at 1048576 bytes is moved into Daten/Log under a timestamped
 * name. Each test works in its own temporary folder.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using IXVOFEN;
using Xunit;

namespace IXVOFEN.Tests
{
	public class LogfileTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts with an empty, unique
		/// folder.
		/// </summary>
		private readonly string m_strFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

		public void Dispose()
		{
			Directory.Delete(m_strFolder, true);
		}

		[Fact]
		public void DocumentInLogFile_AppendsATimeStampedLine()
		{
			Logfile.DocumentInLogFile(m_strFolder, "Erste Zeile");
			Logfile.DocumentInLogFile(m_strFolder, "Zweite Zeile");

			string[] astrLines = File.ReadAllLines(Path.Combine(m_strFolder, "Daten", "AquaAero.log"));
			Assert.Equal(2, astrLines.Length);
			Assert.Matches(new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d Erste Zeile$"), astrLines[0]);
			Assert.EndsWith(" Zweite Zeile", astrLines[1]);
		}

		[Fact]
		public void DocumentInLogFile_MovesTheLogPastOneMegabyteIntoTheHistory()
		{
			Directory.CreateDirectory(Path.Combine(m_strFolder, "Daten"));
			File.WriteAllText(Path.Combine(m_strFolder, "Daten", "AquaAero.log"), new string('x', 1048576));

			// The history file ends with this line and the live log is gone, so the line is
			// written before the file is moved.
			Logfile.DocumentInLogFile(m_strFolder, "Letzte Zeile");

			Assert.False(File.Exists(Path.Combine(m_strFolder, "Daten", "AquaAero.log")));
			string[] astrHistory = Directory.GetFiles(Path.Combine(m_strFolder, "Daten", "Log"));
			Assert.Single(astrHistory);
			Assert.Matches(new Regex(@"\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d_Logfile\.txt$"), astrHistory[0]);
			Assert.EndsWith(" Letzte Zeile", File.ReadAllText(astrHistory[0]).TrimEnd());
		}
	}
}
