// Stand-in for System.Management (WMI), compiled into IXVOFEN.dll in builds off Windows, where
// Mono's ManagementObjectSearcher.Get throws NotImplementedException. It holds only the members
// that Protection calls and answers a query of Win32_BaseBoard from the machine's DMI data: the
// files of /sys/class/dmi/id, or of the folder that the environment variable DMI_ID_DIR names.
// A property whose file can't be read is null, as WMI gives it for an empty one.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
	internal class ManagementObjectSearcher
	{
		private readonly string m_strClass;

		public ManagementObjectSearcher(string strScope, string strQuery)
		{
			string[] astrWords = strQuery.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			m_strClass = astrWords[astrWords.Length - 1];
		}

		public ManagementObjectCollection Get()
		{
			ManagementObjectCollection collection = new ManagementObjectCollection();
			if (string.Equals(m_strClass, "Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
			{
				collection.Add(new ManagementObject(new Dictionary<string, string> { { "SerialNumber", "board_serial" } }));
			}
			return collection;
		}
	}

	internal class ManagementObjectCollection : List<ManagementObject>
	{
	}

	internal class ManagementObject
	{
		private readonly Dictionary<string, string> m_dicFiles;

		internal ManagementObject(Dictionary<string, string> dicFiles)
		{
			m_dicFiles = dicFiles;
		}

		public object GetPropertyValue(string strProperty)
		{
			string strFolder = Environment.GetEnvironmentVariable("DMI_ID_DIR");
			if (string.IsNullOrEmpty(strFolder))
			{
				strFolder = "/sys/class/dmi/id";
			}
			try
			{
				string strValue = File.ReadAllText(Path.Combine(strFolder, m_dicFiles[strProperty])).Trim();
				return strValue == "" ? null : strValue;
			}
			catch (IOException)
			{
				return null;
			}
			catch (UnauthorizedAccessException)
			{
				return null;
			}
		}
	}
}
