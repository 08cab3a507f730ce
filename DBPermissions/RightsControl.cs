/*
 * Edits Windows access-control lists for one file or directory at a time. Each method reads the
 * current security descriptor, changes one access rule in memory and then writes the whole
 * descriptor back, so nothing takes effect until the Set call. The add methods always target the
 * Everyone well-known SID, while the remove methods take an account name string.
 */
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;

namespace DBPermissions
{
    public static class RightsControl
    {

        public static void AddRightToFile(string fileName, FileSystemRights rights, AccessControlType controlType)
        {
            
            FileSecurity fileSecurity = System.IO.File.GetAccessControl(fileName);

            // WorldSid is the Everyone group, and it needs no domain SID, hence the null.
            FileSystemAccessRule rule = new FileSystemAccessRule(
                                    new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                                  rights,
                                  controlType);

            // A rule for the same identity and access type is merged into the existing entry
            // instead of being added twice.
            fileSecurity.AddAccessRule(rule);

            System.IO.File.SetAccessControl(fileName, fileSecurity);
        }

        public static void RemoveRightFromFile(string fileName, string account, FileSystemRights rights, AccessControlType controlType)
        {
            
            FileSecurity fileSecurity = System.IO.File.GetAccessControl(fileName);

            // Removes the given rights for that account from matching rules; the account name is
            // resolved to an identity when the rule is built.
            fileSecurity.RemoveAccessRule(new FileSystemAccessRule(
                                   account,
                                   rights,
                                   controlType));

            System.IO.File.SetAccessControl(fileName, fileSecurity);
        }


        public static void AddRightToFolder(string FolderName, FileSystemRights Rights, AccessControlType ControlType)
        {

            DirectoryInfo directoryInfo = new DirectoryInfo(FolderName);
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();

            FileSystemAccessRule rule = new FileSystemAccessRule(
                                    new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                                  Rights,
                                  InheritanceFlags.None,
                                  PropagationFlags.None,
                                  ControlType);

            directorySecurity.AddAccessRule(rule);
            directoryInfo.SetAccessControl(directorySecurity);
        }


        public static void RemoveRightFromFolder(string FolderName, string Account, FileSystemRights Rights, AccessControlType ControlType)
        {

            DirectoryInfo directoryInfo = new DirectoryInfo(FolderName);
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();

            directorySecurity.RemoveAccessRule(
               new FileSystemAccessRule(Account, Rights, ControlType));


            directoryInfo.SetAccessControl(directorySecurity);
        }

    }
}
