/*
 * Appends timestamped lines to a log file under a base path, creating the data folder and the file
 * when missing. After each write it moves the log into a history folder once it grows past one
 * megabyte. The one-argument overload uses AppDataPath as the base. Both methods swallow every
 * exception, so logging never reports failure to callers.
 */
using System;
using System.IO;
using System.Globalization;

namespace IXVOFEN
{
   public class Logfile
   {
      private const String c_strLogfile = "\\Daten\\AquaAero.log";
      private const String c_strLogfileHistory = "\\Daten\\Log\\";
      private const String c_strLogfileData = "\\Daten";
      private static String m_strAppPath;
      /// <summary>
      /// Default base folder lies under the common application-data folder; the logging methods
      /// never read AppPath.
      /// </summary>
      private static String m_strAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\IxvoFen\\AQUA AERO 3";

      public static String AppPath
      {
         get
         { return m_strAppPath; }
         set
         { m_strAppPath = value; }
      }

      public static String AppDataPath
      {
         get
         { return m_strAppDataPath; }
         set
         { m_strAppDataPath = value; }
      }

      public static void DocumentInLogFile(String strLogText)
      {
         DocumentInLogFile(AppDataPath, strLogText);
      }


      public static void DocumentInLogFile(String strAppPath, String strLogText)
      {
         try
         {
            DateTime timeStamp = DateTime.Now;
            // The invariant culture keeps the timestamp format the same on every machine, with a
            // trailing space before the text.
            strLogText = timeStamp.ToString("yyyy-MM-dd HH:mm:ss ", DateTimeFormatInfo.InvariantInfo) + strLogText;

            String strDataFile = strAppPath + c_strLogfileData;
            // The folder must exist before the file is created, or File.CreateText would throw.
            if (!Directory.Exists(strDataFile))
            {
                Directory.CreateDirectory(strDataFile);
            }
            strDataFile = strAppPath + c_strLogfile;

            if (!File.Exists(strDataFile))
            {
               using (StreamWriter sw = File.CreateText(strDataFile))
               {
                  sw.WriteLine(strLogText);
               }
            }
            else
            {
               using (StreamWriter sw = File.AppendText(strDataFile))
               {
                  sw.WriteLine(strLogText);
               }
            }
            // The size is checked after writing, so the line that crosses the limit ends up in the
            // rotated file.
            checkLogfileSize(strAppPath);
         }
         catch
         {
         }
      }

      private static void checkLogfileSize(String strAppPath)
      {
         try
         {
            const int MAXFILELEN = 1048576; // 1024*1024 = 1 MB
            DateTime timeStamp = DateTime.Now;
            String strFilename = timeStamp.ToString("yyyy-MM-dd_HH-mm-ss", DateTimeFormatInfo.InvariantInfo) + "_Logfile.txt";

            String pathHistory = strAppPath + c_strLogfileHistory;
            if (!Directory.Exists(pathHistory))
            {
                Directory.CreateDirectory(pathHistory);
            }
            FileInfo fileInfo = new FileInfo(strAppPath + c_strLogfile);
            // Only a length strictly greater than 1048576 bytes triggers rotation.
            if (fileInfo.Length > MAXFILELEN)
            {
               // The history name uses dashes and underscores because colons are not allowed in
               // Windows file names. The next write then starts a fresh log.
               File.Move(strAppPath + c_strLogfile, pathHistory + strFilename);
            }
         }
         catch
         {
         }
      }
   }
}
