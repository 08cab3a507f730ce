/*
 * Grants the Everyone group access at startup: read-and-execute on the application's own base
 * directory, then full control on a data folder under the common application data path and on the
 * database file inside it. Each grant has its own try block, so a failure is logged and the next
 * step still runs. A missing data folder or database file is also logged, but it ends the run and
 * skips the later grants.
 */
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


            string DataDirectory =
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
                + @"\IxvoFen\AQUA AERO 3";

            // This check comes after the base-directory grant, so that grant is attempted even
            // when the data folder is absent.
            if (!Directory.Exists(DataDirectory))
            {

                Logfile.DocumentInLogFile("The Folder is not Exist: " + DataDirectory);
                return;

            }
            try
            {
                // Ordner mit Rechten initialisieren                

                RightsControl.AddRightToFolder(DataDirectory, FileSystemRights.FullControl, AccessControlType.Allow);

            }
            catch (System.Exception fehler)
            {

                Logfile.DocumentInLogFile(fehler.Message + fehler.Source + fehler.StackTrace);
            }



            string DataBaseFile = DataDirectory + @"\AquaAeroAggregate.mdb";

            if (!File.Exists(DataBaseFile))
            {

                Logfile.DocumentInLogFile("The file is not found: " + DataBaseFile);
                return;

            }

            // The folder rule is not inherited by contained files, so the database file needs its
            // own explicit rule here.
            try
            {

                RightsControl.AddRightToFile(
                               DataBaseFile,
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
