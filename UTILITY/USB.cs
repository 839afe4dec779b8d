using System;
using System.IO;
using System.Management;

namespace UTILITY
{
    /// <summary>
    /// Serial numbers of the drives the program runs from, read through WMI. Where WMI is not
    /// there, every answer is null.
    /// </summary>
    class USB
    {
        private string startupPath;

        public USB(string startupPath)
        {
            this.startupPath = startupPath;
        }

        /// <summary>
        /// The volume serial of the removable drive that holds one of the key files, else null.
        /// </summary>
        public string GetSn(string[] keyFiles)
        {
            foreach (string keyFile in keyFiles)
            {
                if (keyFile == null) continue;
                string fullName = Path.Combine(startupPath, keyFile);
                if (!File.Exists(fullName)) continue;
                string drive = Path.GetPathRoot(Path.GetFullPath(fullName)).TrimEnd('\\', '/');
                foreach (ManagementObject disk in Query("SELECT DeviceID, VolumeSerialNumber FROM Win32_LogicalDisk WHERE DriveType = 2"))
                {
                    if (string.Equals((string)disk["DeviceID"], drive, StringComparison.OrdinalIgnoreCase))
                        return (string)disk["VolumeSerialNumber"];
                }
            }
            return null;
        }

        /// <summary>
        /// The serial of the first hard disk, else null.
        /// </summary>
        public string GetHDSn()
        {
            foreach (ManagementObject disk in Query("SELECT SerialNumber FROM Win32_DiskDrive WHERE MediaType = 'Fixed hard disk media'"))
            {
                string sn = (string)disk["SerialNumber"];
                if (sn != null) return sn.Trim();
            }
            return null;
        }

        private ManagementObject[] Query(string wql)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wql))
                {
                    ManagementObjectCollection found = searcher.Get();
                    ManagementObject[] objects = new ManagementObject[found.Count];
                    found.CopyTo(objects, 0);
                    return objects;
                }
            }
            catch (Exception)
            {
                return new ManagementObject[0];
            }
        }
    }
}
