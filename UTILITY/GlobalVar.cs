/*
 * Static fields shared by the forms, with no logic of their own. Each value has to be assigned
 * before a form reads it; utility, for one, stays null until then.
 */
using System.Xml.Linq;

namespace UTILITY
{
    /// <summary>
    /// State shared by all forms. The login fills it from ckd1 and parameters.xml.
    /// </summary>
    static class GlobalVar
    {
        public const int SPLITNUM = 3;
        public const string COMPANYNAME = "3LuBusiness";
        public const string COMPANYNAME_Chinese = "3LuBusiness";
        public static string version = "1.0";

        public static Utility utility;
        public static USB usb;
        public static XElement xmldoc;

        /// <summary>
        /// The forms read 0 as English and 1 as Chinese.
        /// </summary>
        public static int lanGuage = 0;
        public static bool isTray = false;
        public static bool isMultiUser = false;
        public static bool isXP = false;
        /// <summary>
        /// When true, the forms handle only the first data folder instead of three.
        /// </summary>
        public static bool isOneToOne = false;
        public static bool READONLY = false;

        public static string[] rootFolder = new string[3];
        public static int maxFolderNo = 0;
        public static string restoreFolder;
        public static string tempFolder;

        /// <summary>
        /// FolderSetup writes entries 11 and 12 back into the config, so this needs at least 13
        /// items.
        /// </summary>
        public static string[] ckd1_info;
        public static string USBID;
        public static string firstTwoLettersOfLabelNo;
        public static string elrorenType;
        public static string installDate;
        public static string AESPass1 = "";
        public static string login_name;
        public static string passWord;
    }
}
