using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using IXVOFEN;

namespace DBPermissions
{
    class Program
    {
       static void Main(string[] args)
        {

            try
            {
                // Ordner mit Rechten initialisieren

                string BaseDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
                RightsControl.AddRightToFolder(BaseDirectory, FileSystemRights.ReadAndExecute, AccessControlType.Allow);

            }
            catch (System.Exception fehler)
            {
                
                    Logfile.DocumentInLogFile(fehler.Message + fehler.Source + fehler.StackTrace);
            }


            string DataBasePathTwo =
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
                + @"\IxvoFen\AQUA AERO 3";

            if (!Directory.Exists(DataBasePathTwo))
            {

                Logfile.DocumentInLogFile("The Folder is not Exist: " + DataBasePathTwo);
                return;

            }
            try
            {
                // Ordner mit Rechten initialisieren                

                RightsControl.AddRightToFolder(DataBasePathTwo, FileSystemRights.FullControl, AccessControlType.Allow);

            }
            catch (System.Exception fehler)
            {

                Logfile.DocumentInLogFile(fehler.Message + fehler.Source + fehler.StackTrace);
            }



            string DataBasePathThree = DataBasePathTwo + @"\AquaAeroAggregate.mdb";

            if (!File.Exists(DataBasePathThree))
            {

                Logfile.DocumentInLogFile("The file is not found: " + DataBasePathThree);
                return;

            }

            try
            {

                RightsControl.AddRightToFile(
                               DataBasePathThree,
                                FileSystemRights.FullControl,
                                AccessControlType.Allow);
            }
            catch (System.Exception fehler)
            {

                Logfile.DocumentInLogFile(fehler.Message + fehler.Source + fehler.StackTrace);

            }
        }
    }
}
