/*
 * Supplies a machine identifier from the motherboard serial number, read by a WMI query, with a
 * fixed string returned when no board instance yields one.
 */
using System.Management;

namespace IXVOFEN
{
	public static class Protection
	{
		#region pub
		public static bool getProtection()
		{
			return true;
		}
		
		public static string getProtectionID()
		{
			return getBoardSerNo();
		}
		#endregion pub
		
		#region priv
		private static string getBoardSerNo()
		{
			ManagementObjectSearcher Search_Obj = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_BaseBoard");
			
			// Returns the first board whose SerialNumber reads without error; any exception moves
			// on to the next instance.
			foreach (ManagementObject Mgtobj_Instance in Search_Obj.Get())
			{
				try
				{
					return Mgtobj_Instance.GetPropertyValue("SerialNumber").ToString();

				}
				catch{}
			}
			return "000001001";
		}
		#endregion priv
	}
}
