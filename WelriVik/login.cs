/*
 * Runs the sign-in dialog and the startup checks behind it. The constructor reads settings from
 * parameters.xml, decrypts the ckd1 record, and checks that its first field matches the drive
 * serial. It then fills GlobalVar with the language, license type, keys and data folders, and
 * loads lstContacts. DoLoad, called from the constructor, resolves or creates the one or three
 * data folders and ends the process when they cannot be used. OK_Click checks the typed name and
 * password against lstContacts and closes with DialogResult.OK. The admin-only menu handlers
 * repeat that password check before opening their forms, and each ends the application after a
 * successful change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Xml.Linq;

using AES;
using CONTACT;
using UTILITY;

namespace WelriVik
{
    public partial class login : Form
    {
        /// <summary>
        /// Filled by readContact in the constructor; searched by Name in OK_Click and in the admin
        /// checks, and handed to changepwd so it can check and change credentials. A null result
        /// from readContact ends the process, so handlers may assume it is set.
        /// </summary>
        public List<Contact> lstContacts;
        /// <summary>
        /// Set in the constructor to the second character of the two-letter type code, so a type of
        /// "AK" gives "K".
        /// </summary>
        public string s1 { get; set; }
        public int RadioIndex { get; set; }

        private string[] H_folder = new string[3];

        /// <summary>
        /// Message slots reused by every method: each handler first refills them for the current
        /// lanGuage (0 English, 1 Chinese), then shows them, so their contents only mean something
        /// right after that switch.
        /// </summary>
        private string e1 = null;
        private string e2 = null;
        private string e3 = null;
        private string e4 = null;
        private string e5 = null;
        private string e6 = null;

        /// <summary>
        /// The order of steps matters. Utility and USB objects come first, then parameters.xml
        /// (language, tray, multi-user), then the serial check against ckd1, then license type and
        /// folders. DoLoad needs those folders and keys, and readContact runs only once DoLoad has
        /// settled the data folders.
        /// </summary>
        public login()
        {
            InitializeComponent();
            // Both globals are created before anything else because the backup folder, the serial
            // lookup and the file reads below all go through them.
            GlobalVar.utility = new Utility();
            GlobalVar.usb = new USB(Application.StartupPath);

            bool isSetupCompletedSuccessed = true;

            // Sized to three so DoLoad can store up to three data roots; one-to-one mode fills
            // only index 0.
            GlobalVar.rootFolder = new string[3];
            string[] mykeyfile = new string[3];
            // Only the first slot is set; the array is passed to GetSn and its first entry is also
            // read as the encrypted ckd1 record further down.
            mykeyfile[0] = Application.StartupPath + "\\ckd1";
            string[] mycdg;
            string fileName = AppDomain.CurrentDomain.BaseDirectory + "parameters.xml";
            xmlUtility.xmlfileFullName = fileName;
            // Creating a default file when none exists lets XElement.Load succeed on a first run
            // instead of throwing for a missing file.
            if (!File.Exists(fileName)) xmlUtility.CreateXml();
            try
            {
                // The loaded tree is kept in GlobalVar; a malformed file raises XmlException and
                // the process ends at once.
                GlobalVar.xmldoc = XElement.Load(fileName);
            }
            catch (System.Xml.XmlException)
            {
                // lanGuage has not been read from the file yet at this point, so the message uses
                // whatever value GlobalVar already holds.
                if (GlobalVar.lanGuage == 0) MessageBox.Show("Read parameters.xml failed.", "XML file wrong");
                else MessageBox.Show("读取文件 parameters.xml 失败.", "XML文件错");
                Environment.Exit(0);
            }

            // An empty backupfolder entry falls back to a fixed folder on drive C.
            GlobalVar.utility.backupFolder = xmlUtility.ReadXml("backupfolder");
            if (GlobalVar.utility.backupFolder == "")
            {
                GlobalVar.utility.backupFolder = "C:\\ELROREN_BackupFolder";
            }
            // If the folder cannot be created (no rights, no drive), the path is cleared to "" so
            // later code sees no backup folder rather than a bad path.
            if (!Directory.Exists(GlobalVar.utility.backupFolder))
            {
                try
                {

                    Directory.CreateDirectory(GlobalVar.utility.backupFolder);
                }
                catch
                {
                    GlobalVar.utility.backupFolder = "";
                }
            }

            // Only the exact strings "0" and "1" are honoured; a missing or other value falls back
            // to English (0). The two settings below follow the same rule with false as the
            // fallback.
            string lg = xmlUtility.ReadXml("lan");
            if (lg == "0")
            {
                GlobalVar.lanGuage = 0;
            }
            else if (lg == "1")
            {
                GlobalVar.lanGuage = 1;
            }
            else GlobalVar.lanGuage = 0;

            string st = xmlUtility.ReadXml("isTray");
            if (st == "0")
            {
                GlobalVar.isTray = false;
            }
            else if (st == "1")
            {
                GlobalVar.isTray = true;
            }
            else GlobalVar.isTray = false;

            string im = xmlUtility.ReadXml("isMultiUser");
            if (im == "0")
            {
                GlobalVar.isMultiUser = false;
            }
            else if (im == "1")
            {
                GlobalVar.isMultiUser = true;
            }
            else GlobalVar.isMultiUser = false;

            // Messages for the file and serial checks that follow.
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "File 002 not found. ";
                    e2 = "Load failed.";
                    e3 = "Running in USB driver only.";
                    e4 = "wrong USB driver.";
                    break;
                case 1:
                    e1 = "文件002没有找到。";
                    e2 = "加载失败。";
                    e3 = "只能运行在 U 盘里。";
                    e4 = "错误的U盘。";
                    break;
            }

            // The serial comes from the key file first; when GetSn returns null the hard-disk
            // serial is used instead, so the check below compares against whichever was found.
            string currentsn = GlobalVar.usb.GetSn(mykeyfile);
            if (currentsn == null)
            {
                currentsn = GlobalVar.usb.GetHDSn();
            }

            // The same fixed 32-byte UTF-8 key decrypts both the 002 file and the ckd1 record.
            byte[] KEY = System.Text.Encoding.UTF8.GetBytes(@"REPLACE_WITH_32_BYTE_AES_KEY_000");

            string elrorenFileFullName = Application.StartupPath + "\\002";
            // The 002 file must sit beside the executable; without it e1 is shown and
            // Application.Exit is called.
            if (!File.Exists(elrorenFileFullName))
            {
                MessageBox.Show(e1);
                Application.Exit();
            }
            else
            {
                // The decrypted bytes of 002 are stored in the utility's EK field for later
                // encryption work.
                byte[] fromfile = GlobalVar.utility.GetBytesFromFile<byte>(elrorenFileFullName);
                var cipherKey = AES.AES.AES_Decrypt(fromfile, KEY);
                GlobalVar.utility.cELROREN.EK = cipherKey;
                byte[] mykeytxt = GlobalVar.utility.GetBytesFromFile<byte>(mykeyfile[0]);
                var mykeytxt_decrypt = AES.AES.AES_Decrypt(mykeytxt, KEY);
                string mykeytxt_string = GlobalVar.utility.GetString(mykeytxt_decrypt);
                // The ckd1 record is one comma-separated line. The layout, as rewritten in DoLoad,
                // is: 0 serial, 1 usbKey, 2 KEY, 3 login name, 4 password, 5 label number, 6
                // install date, 7 empty, 8 to 10 data folders, 11, 12 trial flag, 13 AES pass.
                mycdg = mykeytxt_string.Split(',');

                // Field 0 must equal the serial found above; otherwise e4 is shown and
                // Application.Exit is called.
                if (currentsn != mycdg[0])
                {
                    //wrong usb
                    MessageBox.Show(e4);
                    Application.Exit();
                }
                else
                {
                    // Field 12 holds "1" for the trial state and anything else for licensed.
                    if (mycdg[12] == "1")
                        GlobalVar.isXP = true;
                    else
                        GlobalVar.isXP = false;

                    // A stored "0" in field 13 means no second AES pass, kept as an empty string.
                    if (mycdg[13] == "0") GlobalVar.AESPass1 = "";
                    else GlobalVar.AESPass1 = mycdg[13];
                    // Restore and temp folders sit beside the program folder, in its parent. The
                    // trailing backslash check handles a drive root: a parent of "E:\" gives
                    // "E:\Restore", while a parent of "E:\app" gives "E:\app\Restore".
                    string parentDirectory = Directory.GetParent(Application.StartupPath).FullName;
                    if (parentDirectory.Substring(parentDirectory.Length - 1, 1) == @"\")
                    {
                        GlobalVar.restoreFolder = parentDirectory + "Restore";
                        GlobalVar.tempFolder = parentDirectory + "tempFolder";
                    }
                    else
                    {
                        GlobalVar.restoreFolder = parentDirectory + @"\Restore";
                        GlobalVar.tempFolder = parentDirectory + @"\tempFolder";
                    }
                    // Both folders are created on demand, so later restore and temp code can
                    // assume they exist.
                    if (!Directory.Exists(GlobalVar.restoreFolder)) Directory.CreateDirectory(GlobalVar.restoreFolder);
                    if (!Directory.Exists(GlobalVar.tempFolder)) Directory.CreateDirectory(GlobalVar.tempFolder);

                    // Keys and identity fields are copied out of the record. Field 5 must have at
                    // least two characters: "AK1234" gives elrorenType "AK" and s1 "K".
                    GlobalVar.USBID = mycdg[0];
                    GlobalVar.utility.usbKey = mycdg[1];
                    GlobalVar.utility.KEY = mycdg[2];
                    GlobalVar.firstTwoLettersOfLabelNo = mycdg[5];
                    GlobalVar.elrorenType = GlobalVar.firstTwoLettersOfLabelNo.Substring(0, 2);
                    GlobalVar.installDate = mycdg[6];
                    s1 = GlobalVar.elrorenType.Substring(1, 1);

                    // The two-letter type picks the storage mode. The first six codes use one data
                    // folder with the ".sec" extension; the next six use three mirrored folders
                    // with ".ckd". Any other code marks setup as failed.
                    switch (GlobalVar.elrorenType)
                    {
                        case "AI":
                        case "AK":
                        case "AA":
                        case "AJ":
                        case "AL":
                        case "AB":
                            GlobalVar.isOneToOne = true;
                            GlobalVar.utility.CDGEXTENSION = ".sec";
                            break;
                        case "AR":
                        case "AT":
                        case "AC":
                        case "AS":
                        case "AU":
                        case "AD":
                            GlobalVar.isOneToOne = false;
                            GlobalVar.utility.CDGEXTENSION = ".ckd";
                            break;
                        default:
                            isSetupCompletedSuccessed = false;
                            break;
                    }
                    // The whole record is kept so that saveCkd1 and DoLoad can write fields 11 and
                    // 12 back unchanged.
                    GlobalVar.ckd1_info = mycdg;                        

                    if (!isSetupCompletedSuccessed)
                    {
                        MessageBox.Show(@"Invalid parameter");
                        Application.Exit();
                    }
                    else
                    {
                        GlobalVar.isXP = false;
                        if (GlobalVar.isXP)
                        {
                            // The trial period runs 180 days from the install date in field 6. For
                            // example, an install on day X expires after day X + 180, and
                            // DateTime.Today must be later than that to trigger the prompt.
                            int Trail_Days = 180;   // total 6 months time
                            // Convert.ToDateTime parses field 6 with the current culture's date
                            // format.
                            DateTime DeadLine = Convert.ToDateTime(GlobalVar.installDate).AddDays(Trail_Days);
                            switch (GlobalVar.lanGuage)
                            {
                                case 0:
                                    e5 = "Trial version remailn days ";
                                    e3 = "Buy Licence?";
                                    e4 = "Licence";
                                    e6 = "trial version is expired. ";
                                    break;
                                case 1:
                                    e5 = "试用期尚剩天数  ";
                                    e3 = "购买许可证嗎？";
                                    e4 = "许可证";
                                    e6 = "试用期过期。 ";
                                    break;
                            }

                            // Once expired, the user may buy a license (Yes) or the process ends
                            // (No). Every path that fails to enter a valid license also ends the
                            // process.
                            if (DateTime.Today > DeadLine)
                            {
                                DialogResult von = MessageBox.Show(e6 + e3, e4, MessageBoxButtons.YesNo);
                                if (von == DialogResult.Yes)
                                {
                                    // Passing "1" starts registration from the trial-expired path;
                                    // the Register menu passes "0".
                                    GlobalVar.utility.do_register("1");

                                    switch (GlobalVar.lanGuage)
                                    {
                                        case 0:
                                            e1 = "Do you received dallaNor email about license? If not, Pleae wait email and try again";
                                            e2 = "License";
                                            break;
                                        case 1:
                                            e1 = "你收到关于许可证的邮件吗？ 如果没有， 请等候邮件，收到后再试试。";
                                            e2 = "许可证";
                                            break;
                                    }

                                    // The default button is No, and answering No returns from the
                                    // constructor without finishing setup.
                                    if (MessageBox.Show(e1, e2, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                        return;

                                    if (GlobalVar.lanGuage == 0) MessageBox.Show("Please copy the license num in the email to below textbox.");
                                    else MessageBox.Show("请复制邮件里的许可证号到下面的输入框里。");

                                    int ivon = 0;

                                    string RS = "";
                                    // The license text is pasted in the input box and comes back
                                    // through RS.
                                    ELRORENInput.inputbox.InputBox("Input", "License Num", ref RS);
                                    if (!string.IsNullOrWhiteSpace(RS))
                                    {
                                        // The fifth comma field is taken and its last character
                                        // dropped. For example, "a,b,c,d,XYZ9;" gives "XYZ9". The
                                        // input needs at least five fields, and the result must
                                        // equal KEY (ckd1 field 2) to be accepted.
                                        string lic = RS.Trim().Split(',')[4];
                                        lic = lic.Substring(0, lic.Length - 1);
                                        if (GlobalVar.utility.KEY == lic)
                                        {
                                            // On a match, the trial flag in field 12 becomes "0"
                                            // and the record is saved. A return of -1 from
                                            // saveCkd1 means the write failed, and the process
                                            // ends.
                                            GlobalVar.isXP = false;
                                            GlobalVar.ckd1_info[12] = "0";
                                            ivon = GlobalVar.utility.saveCkd1();
                                            if (ivon == -1)
                                            {
                                                if (GlobalVar.lanGuage == 0) MessageBox.Show("Update license failed.");
                                                else MessageBox.Show("更新许可证失败。");
                                                Environment.Exit(0);
                                            }
                                            if (GlobalVar.lanGuage == 0) MessageBox.Show("Get license success.");
                                            else MessageBox.Show("购买许可证完成。");
                                        }
                                        else
                                        {
                                            if (GlobalVar.lanGuage == 0) MessageBox.Show("Get license failed.");
                                            else MessageBox.Show("购买许可证失败。");
                                            Environment.Exit(0);
                                        }
                                    }
                                    else
                                    {
                                        if (GlobalVar.lanGuage == 0) MessageBox.Show("license is empty.");
                                        else MessageBox.Show("许可证空。");
                                        Environment.Exit(0);
                                    }
                                }
                                else
                                {
                                    Environment.Exit(0);
                                }
                            }
                        }
                        // Data folders come from ckd1 fields 8 to 10. One-to-one mode uses only
                        // field 8 and blanks the other two. An empty field tells DoLoad to create
                        // a default folder.
                        if (GlobalVar.isOneToOne)
                        {
                            GlobalVar.utility.H0_folder = mycdg[8];
                            GlobalVar.utility.H1_folder = "";
                            GlobalVar.utility.H2_folder = "";
                        }
                        else
                        {
                            GlobalVar.utility.H0_folder = mycdg[8];
                            GlobalVar.utility.H1_folder = mycdg[9];
                            GlobalVar.utility.H2_folder = mycdg[10];
                        }
                        //若任何一个数据文件夹没有找到
                        DoLoad();

                        // Loads the contacts; a null list is taken to mean a damaged install and
                        // ends the process.
                        lstContacts = GlobalVar.utility.readContact();
                        if (lstContacts == null)
                        {
                            switch (GlobalVar.lanGuage)
                            {
                                case 0:
                                    e1 = "You APP is damaged. Please install again.";
                                    break;
                                case 1:
                                    e1 = "你的程序已经损坏，请从新安装。";
                                    break;
                            }

                            MessageBox.Show(e1);
                            Environment.Exit(0);
                        }
                        else
                        {
                            // A null value means the login_name element could not be read. An
                            // empty value is replaced by "admin" and saved before the textbox is
                            // filled, so a first run offers admin.
                            string uname = xmlUtility.ReadXml("login_name");
                            if (uname == null)
                            {
                                MessageBox.Show("parameters.xml wront.");
                                Application.Exit();
                            }
                            else
                            {
                                if (uname == "")
                                {
                                    xmlUtility.UpdateXml("login_name", "admin");
                                }
                                txtUsr.Text = xmlUtility.ReadXml("login_name");
                            }
                        }
                    }
                }
            }
        }

        #region Closing
        /// <summary>
        /// Cancel ends the whole application, not just this dialog.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        #endregion

        #region Ok
        /// <summary>
        /// The login check: the name must match a contact and the password must match that contact.
        /// Only the literal name "admin" also accepts the USB key as its password. On success,
        /// read-only mode and the credentials are stored globally and the dialog returns OK.
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Wrong user name.";
                    e2 = "Wrong password.";
                    break;
                case 1:
                    e1 = "用户名错.";
                    e2 = "密码无效.";
                    break;
            }

            // The name is lower-cased for the lookup and compared exactly, so a contact is found
            // only if its stored Name is lower-case.
            string loginName = txtUsr.Text.Trim().ToLower();

            //check login name
            Contact contact = lstContacts.FirstOrDefault(o => o.Name == loginName);
            // An empty name or no matching contact both give the same wrong-name message.
            if (loginName == "" || contact == null)
            {
                MessageBox.Show(e1);
            }
            else
            {
                //password number
                if (txtUsr.Text.Trim() == "admin")
                {
                    // Admin is rejected only when the input matches neither the stored password
                    // nor usbKey (ckd1 field 1).
                    if (contact.Password != txtPwd.Text.Trim() && txtPwd.Text.Trim() != GlobalVar.utility.usbKey)
                    {
                        MessageBox.Show(e2);
                        return;
                    }
                }
                else
                {
                    if (contact.Password != txtPwd.Text.Trim())
                    {
                        MessageBox.Show(e2);
                        return;
                    }
                }

                // IsReadOnly equal to 1 turns on read-only mode; any other value clears it.
                if (contact.IsReadOnly == 1) GlobalVar.READONLY = true;
                else GlobalVar.READONLY = false;

                GlobalVar.login_name = txtUsr.Text.Trim();
                GlobalVar.passWord = txtPwd.Text.Trim();

                // Saving the name lets the constructor pre-fill the textbox on the next start.
                xmlUtility.UpdateXml("login_name", GlobalVar.login_name);

                // Setting DialogResult to OK before closing lets the code that showed this form
                // tell a successful login from Cancel or the window close box.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #endregion
        /// <summary>
        /// Applies the current language once the form is loaded.
        /// </summary>
        private void login_Load(object sender, EventArgs e)
        {
            fresh();
        }

        /// <summary>
        /// Relabels every visible control for lanGuage. It is called on load and after the language
        /// dialog. A value other than 0 or 1 leaves the designer text. The language item shows the
        /// other language's name as its caption.
        /// </summary>
        private void fresh()
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    Text = GlobalVar.COMPANYNAME;
                    label1.Text = "User Name";
                    label2.Text = "Password";
                    label3.Text = "Login";
                    OK.Text = "OK";
                    button2.Text = "Exit";
                    //menustrip
                    setfolder.Text = "Setup folder";
                    password.Text = "Password";
                    newuser.Text = "New User";
                    language.Text = "中文";
                    backupfile.Text = "Backup";
                    user.Text = "User";
                    backup.Text = "Beckup File";
                    restore.Text = "Restore File";
                    reg.Text = "Support";
                    btn_manual.Text = "Online Manual";
                    register.Text = "Register";
                    reg.Text = "Support";
                    break;
                case 1:
                    Text = GlobalVar.COMPANYNAME_Chinese;
                    label1.Text = "用户名";
                    label2.Text = "密码";
                    label3.Text = "登录";
                    OK.Text = "进入";
                    button2.Text = "退出";
                    //menustrip
                    setfolder.Text = "设置文件夹";
                    password.Text = "密码";
                    newuser.Text = "新用户";
                    language.Text = "English";
                    backupfile.Text = "备份";
                    user.Text = "用户管理";
                    backup.Text = "备份文件";
                    restore.Text = "恢复文件";
                    reg.Text = "技术支持";
                    btn_manual.Text = "在线说明书";
                    register.Text = "注册";
                    reg.Text = "技术支持";
                    break;
            }
            // Redraws the form so the new captions show at once.
            Refresh();
        }

        /// <summary>
        /// Fixes the data folders into GlobalVar.rootFolder and sets maxFolderNo to 0. Empty folder
        /// settings lead to default folders being created beside the program. Configured folders
        /// that are missing are cleared in ckd1 and the process ends, so the next run takes the
        /// empty path. Three-folder mode also requires the same entry count in all three folders.
        /// </summary>
        private void DoLoad()
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e2 = "Data folders are not found.";
                    e1 = "Reinstall program. Restore data from backup.";
                    e3 = " Restore original data folder setup. ";
                    e4 = "Exit program, run again. Restore data from backup.";
                    break;
                case 1:
                    e2 = "数据文件夹没有找到";
                    e1 = "重新安装程序。使用备份来恢复数据。";
                    e3 = "恢复数据文件夹原始设置。";
                    e4 = "退出程序，重新运行。使用备份来恢复数据。";
                    break;
            }
            //自动匹配
            long usb = Convert.ToInt64(GlobalVar.utility.usbKey);
            // usbKey must parse as a 64-bit integer, or Convert.ToInt64 throws. For example,
            // usbKey "1000" gives "24423689806982633".
            string sUsb = (usb+ 24423689806981633).ToString();
            // The Base64 form of that number plus a fixed suffix is the stem of the default folder
            // names; the folders take "1", "2" and "3" on the end.
            string utf = GlobalVar.utility.EncodeTo64UTF8(sUsb) + "ELROREN";           

            // One-to-one mode has a single folder built from StartupPath; the three-folder branch
            // below builds from BaseDirectory instead.
            if (GlobalVar.isOneToOne)
            {
                if (GlobalVar.utility.H0_folder == "")
                {
                    GlobalVar.utility.H0_folder = Application.StartupPath + "\\" + utf + "1";
                    if (!Directory.Exists(GlobalVar.utility.H0_folder))
                        Directory.CreateDirectory(Application.StartupPath + "\\" + utf + "1");
                    GlobalVar.maxFolderNo = 0;

                    GlobalVar.rootFolder[0] = GlobalVar.utility.H0_folder;
                }
                else if (!Directory.Exists(GlobalVar.utility.H0_folder))
                {
                    // The missing folder path is blanked before the record is rebuilt, so ckd1
                    // field 8 is saved empty.
                    GlobalVar.utility.H0_folder = "";
                    // The record is rebuilt in the same field order the constructor reads. The
                    // ",," leaves field 7 empty, and fields 11 and 12 are copied from the loaded
                    // record.
                    string mypara = GlobalVar.USBID + "," + GlobalVar.utility.usbKey + "," + GlobalVar.utility.KEY + "," + GlobalVar.login_name + "," + GlobalVar.passWord;
                    mypara = mypara + "," + GlobalVar.firstTwoLettersOfLabelNo + "," + GlobalVar.installDate + ",," + GlobalVar.utility.H0_folder + "," + GlobalVar.utility.H1_folder + "," + GlobalVar.utility.H2_folder + "," + GlobalVar.ckd1_info[11] + "," + GlobalVar.ckd1_info[12] + "," + GlobalVar.AESPass1;

                    // The return value of SaveConfig is not checked; both messages are shown and
                    // the process ends either way.
                    int il = GlobalVar.utility.SaveConfig(mypara); // save CKD1
                    MessageBox.Show(e3, e2, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    MessageBox.Show(e4, "", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    Environment.Exit(0);
                }
                else
                {
                    GlobalVar.maxFolderNo = 0;
                    GlobalVar.rootFolder[0] = GlobalVar.utility.H0_folder;
                }
            }
            else
            {
                if (GlobalVar.utility.H0_folder == "")
                {
                    GlobalVar.utility.H0_folder = AppDomain.CurrentDomain.BaseDirectory + utf + "1";
                    if (!Directory.Exists(GlobalVar.utility.H0_folder))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + utf + "1");
                    GlobalVar.utility.H1_folder = AppDomain.CurrentDomain.BaseDirectory + utf + "2";
                    if (!Directory.Exists(GlobalVar.utility.H1_folder))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + utf + "2");
                    GlobalVar.utility.H2_folder = AppDomain.CurrentDomain.BaseDirectory + utf + "3";
                    if (!Directory.Exists(GlobalVar.utility.H2_folder))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + utf + "3");

                    // Entries are counted recursively, files and subfolders alike, in each mirror.
                    int nf_0 = new DirectoryInfo(GlobalVar.utility.H0_folder).EnumerateFileSystemInfos("*", SearchOption.AllDirectories).Count();
                    int nf_1 = new DirectoryInfo(GlobalVar.utility.H1_folder).EnumerateFileSystemInfos("*", SearchOption.AllDirectories).Count();
                    int nf_2 = new DirectoryInfo(GlobalVar.utility.H2_folder).EnumerateFileSystemInfos("*", SearchOption.AllDirectories).Count();

                    List<int> mylist = new List<int> { nf_0, nf_1, nf_2 };
                    // All three counts must be equal. For example, counts of 5, 5 and 4 show the
                    // error and end the process, while 5, 5 and 5 accept the folders.
                    if (!mylist.All(x => x == mylist.First()))
                    {
                        //oops
                        if (GlobalVar.lanGuage == 0) MessageBox.Show("Three Date folder wrong.");
                        else MessageBox.Show("三个数据文件夹错误。");

                        Environment.Exit(0);
                    }
                    else
                    {
                        GlobalVar.maxFolderNo = 0;
                        GlobalVar.rootFolder[0] = GlobalVar.utility.H0_folder;
                        GlobalVar.rootFolder[1] = GlobalVar.utility.H1_folder;
                        GlobalVar.rootFolder[2] = GlobalVar.utility.H2_folder;
                    }
                }
                else if (!(Directory.Exists(GlobalVar.utility.H0_folder) && Directory.Exists(GlobalVar.utility.H1_folder)) || !Directory.Exists(GlobalVar.utility.H2_folder))
                {
                    GlobalVar.utility.H0_folder = "";
                    GlobalVar.utility.H1_folder = "";
                    GlobalVar.utility.H2_folder = "";
                    // All three entries are blank here, so the rewritten record clears fields 8 to
                    // 10.
                    string[] H_folder = new string[3];
                    H_folder[0] = GlobalVar.utility.H0_folder;
                    H_folder[1] = GlobalVar.utility.H1_folder;
                    H_folder[2] = GlobalVar.utility.H2_folder;

                    string mypara = GlobalVar.USBID + "," + GlobalVar.utility.usbKey + "," + GlobalVar.utility.KEY + "," + GlobalVar.login_name + "," + GlobalVar.passWord;
                    mypara = mypara + "," + GlobalVar.firstTwoLettersOfLabelNo + "," + GlobalVar.installDate + ",," + H_folder[0] + "," + H_folder[1] + "," + H_folder[2] + "," + GlobalVar.ckd1_info[11] + "," + GlobalVar.ckd1_info[12] + "," + GlobalVar.AESPass1;
                    int il = GlobalVar.utility.SaveConfig(mypara); // save CKD1


                    MessageBox.Show(e3, e2, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    MessageBox.Show(e4, "", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    Environment.Exit(0);
                }
                else
                {
                    // Configured folders that all exist still go through the same equal-count
                    // check as freshly created ones.
                    int nf_0 = new DirectoryInfo(GlobalVar.utility.H0_folder).EnumerateFileSystemInfos("*", SearchOption.AllDirectories).Count();
                    int nf_1 = new DirectoryInfo(GlobalVar.utility.H1_folder).EnumerateFileSystemInfos("*", SearchOption.AllDirectories).Count();
                    int nf_2 = new DirectoryInfo(GlobalVar.utility.H2_folder).EnumerateFileSystemInfos("*", SearchOption.AllDirectories).Count();

                    List<int> mylist = new List<int> { nf_0, nf_1, nf_2 };
                    if (!mylist.All(x => x == mylist.First()))
                    {
                        //oops
                        if (GlobalVar.lanGuage == 0) MessageBox.Show("Three Date folder wrong.");
                        else MessageBox.Show("三个数据文件夹错误。");

                        Environment.Exit(0);
                    }
                    else
                    {
                        GlobalVar.maxFolderNo = 0;
                        GlobalVar.rootFolder[0] = GlobalVar.utility.H0_folder;
                        GlobalVar.rootFolder[1] = GlobalVar.utility.H1_folder;
                        GlobalVar.rootFolder[2] = GlobalVar.utility.H2_folder;
                    }
                }
            }
        }
        /// <summary>
        /// Folder setup is open only to the admin name (case-insensitive here) with the admin
        /// password or usbKey. An OK from FolderSetup ends the application so the new folders are
        /// read on the next start.
        /// </summary>
        private void setfolder_Click(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Only admin can setup folder.";
                    e2 = "Wrong password.";
                    break;
                case 1:
                    e1 = "只有admin可以设置目录.";
                    e2 = "密码无效.";
                    break;
            }
            if (txtUsr.Text.Trim().ToLower() != "admin")
            {
                MessageBox.Show(e1);
            }
            else
            {
                switch (GlobalVar.lanGuage)
                {
                    case 0:
                        e1 = "Password";
                        e2 = "Input password:";
                        e3 = "Password is wrong.";
                        break;
                    case 1:
                        e1 = "密码";
                        e2 = "输入密码:";
                        e3 = "密码错误。";
                        break;
                }

                // check password
                Contact admin = lstContacts.FirstOrDefault(o => o.Name == "admin");
                // Looks up the contact named exactly "admin"; the typed password must match it or
                // usbKey.
                if (txtPwd.Text.Trim() != admin.Password && txtPwd.Text.Trim() != GlobalVar.utility.usbKey)
                {
                    MessageBox.Show(e3);
                    return;
                }
                else
                {
                    // Brings an already open FolderSetup to the front instead of opening a second
                    // one.
                    foreach (Form o in Application.OpenForms)
                        if (o.GetType() == typeof(FolderSetup))
                        {
                            o.Activate();
                            return;
                        }

                    DialogResult rtn = DialogResult.None;
                    FolderSetup frm = new FolderSetup();
                    rtn = frm.ShowDialog();
                    if (rtn == DialogResult.OK)
                    {
                        switch (GlobalVar.lanGuage)
                        {
                            case 0:
                                e1 = "Exit program, run again.";
                                e2 = "dallaNorBusiness";
                                break;
                            case 1:
                                e1 = "退出程序，重新运行。";
                                e2 = "dallaNorBusiness";
                                break;
                        }
                        MessageBox.Show(e1, e2, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        Application.Exit();
                    }
                }
            }
        }

        /// <summary>
        /// Edits the encrypted contact store. It decrypts the current contacts into a string, lets
        /// frm_contact edit it, then deletes or re-encrypts the store and ends the application. The
        /// admin check is the same as for folder setup.
        /// </summary>
        private void newuser_Click(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Only admin can make new user.";
                    e2 = "Wrong password.";
                    break;
                case 1:
                    e1 = "只有admin可以建立新用户.";
                    e2 = "密码无效.";
                    break;
            }
            if (txtUsr.Text.Trim().ToLower() != "admin")
            {
                MessageBox.Show(e1);
            }
            else
            {
                switch (GlobalVar.lanGuage)
                {
                    case 0:
                        e1 = "Password";
                        e2 = "Input password:";
                        e3 = "Password is wrong.";
                        break;
                    case 1:
                        e1 = "密码";
                        e2 = "输入密码:";
                        e3 = "密码错误。";
                        break;
                }

                // check password
                Contact admin = lstContacts.FirstOrDefault(o => o.Name == "admin");
                if (txtPwd.Text.Trim() != admin.Password && txtPwd.Text.Trim() != GlobalVar.utility.usbKey)
                {
                    MessageBox.Show(e3);
                    return;
                }
                else
                {
                    // Brings an already open contact editor to the front instead of opening a
                    // second one.
                    foreach (Form o in Application.OpenForms)
                        if (o.GetType() == typeof(frm_contact))
                        {
                            o.Activate();
                            return;
                        }

                    int ret = 0;
                    string[] elrorenFullNames = new string[3];
                    // Index of the data root that DoLoad chose; it picks which file name is turned
                    // into the source name.
                    int maxFolderNo = GlobalVar.maxFolderNo;

                    for (int i = 0; i < 3; i++)
                    {
                        // One contact file name per root, for example rootFolder[1] +
                        // "\myContact.con_1.ckd". In one-to-one mode only index 0 is read.
                        elrorenFullNames[i] = GlobalVar.rootFolder[i] + "\\myContact.con_" + i + GlobalVar.utility.CDGEXTENSION;
                    }

                    //check原文件
                    string sourceFullName = GlobalVar.utility.ELRORENFullNameToSourceFullName(elrorenFullNames[GlobalVar.maxFolderNo]);
                    byte[] packets = null;
                    string contactStr = "";
                    // When the file or files are absent, contactStr stays "" and the editor opens
                    // empty.
                    if (GlobalVar.isOneToOne)
                    {
                        if (File.Exists(elrorenFullNames[0]))
                        {
                            //decrypt file to byte[]
                            ret = GlobalVar.utility.Decrypt(elrorenFullNames[0], sourceFullName, GlobalVar.SPLITNUM, maxFolderNo, true, out packets, true);
                            contactStr = GlobalVar.utility.GetString(packets);
                        }
                    }
                    else
                    {
                        // In three-folder mode all three parts must exist before decrypting; if
                        // any is missing, nothing is decrypted.
                        bool fileisOK = true;
                        for (int i = 0; i < 3; i++)
                        {
                            if (!File.Exists(elrorenFullNames[i]))
                            {
                                fileisOK = false;
                                break;
                            }
                        }
                        if (fileisOK)
                        {
                            //decrypt file to byte[]
                            ret = GlobalVar.utility.Decrypt(elrorenFullNames, sourceFullName, GlobalVar.SPLITNUM, maxFolderNo, true, out packets, true);
                            contactStr = GlobalVar.utility.GetString(packets);
                        }
                    }

                    frm_contact frm1 = new frm_contact();
                    frm1.contactStr = contactStr;
                    DialogResult rtn = DialogResult.None;
                    rtn = frm1.ShowDialog();
                    if (rtn == DialogResult.OK)
                    {
                        contactStr = frm1.contactStr;
                        // An empty result from the editor deletes the contact files. Any other
                        // text is turned into bytes and encrypted back over the same file names.
                        if (contactStr == "")
                        {
                            if (GlobalVar.isOneToOne)
                            {
                                ret = GlobalVar.utility.Delete_one(elrorenFullNames[0]);
                            }
                            else
                            {
                                ret = GlobalVar.utility.Delete(elrorenFullNames);
                            }
                        }
                        else
                        {
                            //update packets to ckdfile
                            byte[] bytes = GlobalVar.utility.GetBytes(contactStr);
                            if (GlobalVar.isOneToOne) ret = GlobalVar.utility.Encrypt_one("", elrorenFullNames, GlobalVar.SPLITNUM, bytes, true);
                            else ret = GlobalVar.utility.Encrypt("", elrorenFullNames, GlobalVar.SPLITNUM, bytes, true);
                        }
                        // Either way, the application ends so the contacts are reloaded on the
                        // next start.
                        switch (GlobalVar.lanGuage)
                        {
                            case 0:
                                e1 = "Exit program, run again.";
                                e2 = "dallaNor Claoud Data Guard";
                                break;
                            case 1:
                                e1 = "退出程序，重新运行。";
                                e2 = "dallaNorBusiness";
                                break;
                        }
                        MessageBox.Show(e1, e2, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        Application.Exit();
                    }
                }
            }
        }


        /// <summary>
        /// Changing a password needs no admin check here. The typed name and the contact list are
        /// passed to changepwd, and any result other than Cancel copies the new name and password
        /// into the textboxes.
        /// </summary>
        private void password_Click(object sender, EventArgs e)
        {
            foreach (Form o in Application.OpenForms)
                if (o.GetType() == typeof(changepwd))
                {
                    o.Activate();
                    return;
                }

            changepwd frm = new changepwd();
            frm.un = txtUsr.Text;
            frm.lstContacts = lstContacts;

            DialogResult rtn = frm.ShowDialog();

            if (rtn == DialogResult.Cancel) { }

            else
            {
                txtUsr.Text = frm.newUsr;
                txtPwd.Text = frm.newPas;
            }
        }
        /// <summary>
        /// Starts registration with "0"; the trial-expired path in the constructor passes "1".
        /// </summary>
        private void register_Click(object sender, EventArgs e)
        {
            GlobalVar.utility.do_register("0");
        }
        private void support_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the settings dialog with the current language, tray and multi-user values. On a
        /// non-Cancel result only the language and multi-user values are copied back, and fresh
        /// relabels the form.
        /// </summary>
        private void language_Click(object sender, EventArgs e)
        {
            frmLan frm = new frmLan();
            frm.lan = GlobalVar.lanGuage;
            frm.isTray = GlobalVar.isTray;
            frm.isMultiUser = GlobalVar.isMultiUser;
            DialogResult rtn = frm.ShowDialog();
            if (rtn == DialogResult.Cancel) { }
            else
            {
                GlobalVar.lanGuage = frm.lan;
                GlobalVar.isMultiUser = frm.isMultiUser;
                fresh();
            }
        }

        /// <summary>
        /// Backup setup is open only to admin, checked the same way as folder setup. An OK from
        /// frm_backupfolder ends the application.
        /// </summary>
        private void backup_Click(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Only admin can backup.";
                    e2 = "Wrong password.";
                    break;
                case 1:
                    e1 = "只有admin可以备份.";
                    e2 = "密码无效.";
                    break;
            }
            if (txtUsr.Text.Trim().ToLower() != "admin")
            {
                MessageBox.Show(e1);
            }
            else
            {
                switch (GlobalVar.lanGuage)
                {
                    case 0:
                        e1 = "Password";
                        e2 = "Input password:";
                        e3 = "Password is wrong.";
                        e4 = "Exit program, run again.";
                        break;
                    case 1:
                        e1 = "密码";
                        e2 = "输入密码:";
                        e3 = "密码错误。";
                        e4 = "退出程序，重新运行。";
                        break;
                }

                // check password
                Contact admin = lstContacts.FirstOrDefault(o => o.Name == "admin");
                if (txtPwd.Text.Trim() != admin.Password && txtPwd.Text.Trim() != GlobalVar.utility.usbKey)
                {
                    MessageBox.Show(e3);
                    return;
                }
                else
                {
                    // Brings an already open backup form to the front instead of opening a second
                    // one.
                    foreach (Form o in Application.OpenForms)
                        if (o.GetType() == typeof(Appointment.frm_backupfolder))
                        {
                            o.Activate();
                            return;
                        }
                    DialogResult rtn = DialogResult.None;
                    Appointment.frm_backupfolder frm = new Appointment.frm_backupfolder();
                    rtn = frm.ShowDialog();
                    if (rtn == DialogResult.OK)
                    {
                        MessageBox.Show(e4);
                        Application.Exit();
                    }
                }
            }
        }


        /// <summary>
        /// Restore is open only to admin, checked the same way as folder setup. Any result other
        /// than Cancel from frm_restore ends the application, so restored data is read on the next
        /// start.
        /// </summary>
        private void restore_Click(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Only admin can restore data.";
                    e2 = "Wrong password.";
                    break;
                case 1:
                    e1 = "只有admin可以恢复数据.";
                    e2 = "密码无效.";
                    break;
            }
            if (txtUsr.Text.Trim().ToLower() != "admin")
            {
                MessageBox.Show(e1);
            }
            else
            {
                switch (GlobalVar.lanGuage)
                {
                    case 0:
                        e1 = "Password";
                        e2 = "Input password:";
                        e3 = "Password is wrong.";
                        e4 = "Exit program, run again.";
                        break;
                    case 1:
                        e1 = "密码";
                        e2 = "输入密码:";
                        e3 = "密码错误。";
                        e4 = "退出程序，重新运行。";
                        break;
                }

                // check password
                Contact admin = lstContacts.FirstOrDefault(o => o.Name == "admin");
                if (txtPwd.Text.Trim() != admin.Password && txtPwd.Text.Trim() != GlobalVar.utility.usbKey)
                {
                    MessageBox.Show(e3);
                    return;
                }
                else
                {
                    // Brings an already open restore form to the front instead of opening a second
                    // one.
                    foreach (Form o in Application.OpenForms)
                        if (o.GetType() == typeof(Appointment.frm_restore))
                        {
                            o.Activate();
                            return;
                        }

                    Appointment.frm_restore frm = new Appointment.frm_restore();
                    DialogResult rtn = DialogResult.None;
                    rtn = frm.ShowDialog();
                    if (rtn == DialogResult.Cancel) return;

                    MessageBox.Show(e4);
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Opens the online PDF manual with Process.Start, in English when lanGuage is 0 and in
        /// Chinese otherwise.
        /// </summary>
        private void btn_manual_Click(object sender, EventArgs e)
        {
            if (GlobalVar.lanGuage == 0) Process.Start("http://manuals-host.example/elroren/download/SecureOffice_manual.pdf");
            else Process.Start("http://manuals-host.example/elroren_ch/download/SecureOffice_manual_ch.pdf");
        }
    }
}
