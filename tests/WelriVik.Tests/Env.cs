/*
 * Prepares the static state the program's forms read, in a fresh temp folder on each call, and
 * stores documents through the program's own encryption. Setup must run before any form is built.
 * GlobalVar and xmlUtility are static, and each call replaces whatever the previous test left
 * there. Store depends on the tempFolder and rootFolder that Setup sets.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using UTILITY;

namespace WelriVik.Tests
{
    /// <summary>
    /// Sets GlobalVar as the login sets it once its checks pass: the cipher key of file 002, the
    /// fields of ckd1, parameters.xml and three empty data folders in a folder of the test's own.
    /// </summary>
    internal static class Env
    {
        /// <summary>
        /// This value is written into the second field of ckd1_info, and the login accepts it as
        /// admin's password.
        /// </summary>
        public const string UsbKey = "1234567890123";
        public const string Key = "9876543210";

        /// <summary>
        /// With oneToOne the extension becomes .sec and only the first data folder exists. The
        /// other two root entries are empty strings, not paths.
        /// </summary>
        public static string Setup(bool oneToOne = false, string aesPass = "")
        {
            string dir = Path.Combine(Path.GetTempPath(), "welrivik-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Utility utility = new Utility();
            utility.cELROREN.EK = Encoding.ASCII.GetBytes("cipher key from file 002");
            utility.usbKey = UsbKey;
            utility.KEY = Key;
            utility.CDGEXTENSION = oneToOne ? ".sec" : ".ckd";
            utility.H0_folder = Path.Combine(dir, "data1");
            utility.H1_folder = oneToOne ? "" : Path.Combine(dir, "data2");
            utility.H2_folder = oneToOne ? "" : Path.Combine(dir, "data3");
            utility.backupFolder = Path.Combine(dir, "backup");
            foreach (string folder in new[] { utility.H0_folder, utility.H1_folder, utility.H2_folder, utility.backupFolder })
                if (folder != "") Directory.CreateDirectory(folder);

            GlobalVar.utility = utility;
            GlobalVar.isOneToOne = oneToOne;
            GlobalVar.AESPass1 = aesPass;
            GlobalVar.lanGuage = 0;
            GlobalVar.READONLY = false;
            GlobalVar.isTray = false;
            GlobalVar.maxFolderNo = 0;
            GlobalVar.rootFolder = new[] { utility.H0_folder, utility.H1_folder, utility.H2_folder };
            GlobalVar.tempFolder = Path.Combine(dir, "tempFolder");
            GlobalVar.restoreFolder = Path.Combine(dir, "Restore");
            Directory.CreateDirectory(GlobalVar.tempFolder);
            Directory.CreateDirectory(GlobalVar.restoreFolder);
            // Fields 8 to 10 hold the three data folders. The last field is the AES pass, or "0"
            // when none is given. The Set Folder test reads this order back from the saved ckd1.
            GlobalVar.ckd1_info = new[] { "SN1", UsbKey, Key, "admin", "", "AC01", "2026-01-01", "", utility.H0_folder, utility.H1_folder, utility.H2_folder, "", "0", aesPass == "" ? "0" : aesPass };
            GlobalVar.USBID = "SN1";
            GlobalVar.firstTwoLettersOfLabelNo = "AC01";
            GlobalVar.elrorenType = "AC";
            GlobalVar.installDate = "2026-01-01";
            GlobalVar.login_name = "admin";
            GlobalVar.passWord = "";

            xmlUtility.xmlfileFullName = Path.Combine(dir, "parameters.xml");
            // CreateXml writes a new parameters.xml at the per-test path. Loading it into xmldoc
            // means settings read later come from this file, not from an earlier test's file.
            xmlUtility.CreateXml();
            GlobalVar.xmldoc = XElement.Load(xmlUtility.xmlfileFullName);
            return dir;
        }

        /// <summary>
        /// Stores a document as the program does when Office saves it: a plain file in the temp
        /// folder, encrypted into its parts, the plain copy removed.
        /// </summary>
        public static string[] Store(string fileName, byte[] content)
        {
            string plain = Path.Combine(GlobalVar.tempFolder, fileName);
            File.WriteAllBytes(plain, content);
            // The program derives the part names from the root folders and the file name. They are
            // returned so a test can decrypt them later.
            string[] parts = GlobalVar.utility.NodeFullPathToELRORENFullName(GlobalVar.rootFolder, fileName);
            string msg = GlobalVar.utility.Process_Encrypt(new StruFile { fileFullName = plain, elrorenFullNames = parts, split = GlobalVar.SPLITNUM }, true);
            // A non-empty message means the store failed, so the test stops here rather than at a
            // later, less clear assertion.
            if (msg != "") throw new InvalidOperationException(msg);
            return parts;
        }
    }
}
