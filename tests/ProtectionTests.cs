/*
 * Checks that getProtectionID reads board_serial from the folder named by DMI_ID_DIR, dropping the
 * trailing newline, and falls back to a fixed string when that file is absent.
 */
using System;
using System.IO;
using IXVOFEN;
using Xunit;

namespace IXVOFEN.Tests
{
	public class ProtectionTests : IDisposable
	{
		private readonly string m_strFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

		public ProtectionTests()
		{
			Environment.SetEnvironmentVariable("DMI_ID_DIR", m_strFolder);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("DMI_ID_DIR", null);
			Directory.Delete(m_strFolder, true);
		}

		[Fact]
		public void GetProtectionID_GivesTheBoardSerialNumber()
		{
			File.WriteAllText(Path.Combine(m_strFolder, "board_serial"), "BSN-4711\n");

			Assert.Equal("BSN-4711", Protection.getProtectionID());
		}

		[Fact]
		public void GetProtectionID_WithoutReadableBoardGivesTheFixedValue()
		{
			// The folder is empty here, so there is no board_serial file to read.
			Assert.Equal("000001001", Protection.getProtectionID());
		}
	}
}
