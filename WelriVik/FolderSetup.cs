/*
 * Moves the data folders to new parent folders that the user picks: one in one-to-one mode, three
 * otherwise. OK first checks every chosen parent, then copies each data folder into its parent
 * under its own last name. Only after all copies succeed does it point GlobalVar.utility's H0, H1
 * and H2 folders at the copies. It then writes a comma-joined line through SaveConfig. The global
 * paths are already changed before SaveConfig runs, so a failed save leaves them pointing at the
 * new places. The form closes with OK only when the save returns 0.
 */
using System;
using System.IO;
using System.Windows.Forms;
using UTILITY;

namespace WelriVik
{
    /// <summary>
    /// Moves the data folders: each is copied under its own name into a new parent folder, and
    /// ckd1 is saved with the new places.
    /// </summary>
    public partial class FolderSetup : Form
    {
        /// <summary>
        /// The message texts are filled in by btn_ok_Click from the current language.
        /// </summary>
        private string e1 = "";
        private string e2 = "";
        private string e3 = "";

        public FolderSetup()
        {
            InitializeComponent();
        }

        private void FolderSetup_Load(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    Text = "Setup folder";
                    label1.Text = "Choose new places for the data folders";
                    btn_ok.Text = "OK";
                    btn_cancel.Text = "Cancel";
                    btn_search1.Text = btn_search2.Text = btn_search3.Text = "Search";
                    break;
                case 1:
                    Text = "设置文件夹";
                    label1.Text = "选择数据文件夹的新位置";
                    btn_ok.Text = "确定";
                    btn_cancel.Text = "取消";
                    btn_search1.Text = btn_search2.Text = btn_search3.Text = "浏览";
                    break;
            }
            // One-to-one mode keeps a single data folder.
            txtFolder2.Visible = btn_search2.Visible = !GlobalVar.isOneToOne;
            txtFolder3.Visible = btn_search3.Visible = !GlobalVar.isOneToOne;
        }

        private void btn_search_Click(object sender, EventArgs e)
        {
            // One handler serves all three search buttons; any sender other than the first two
            // maps to the third box.
            TextBox target = sender == btn_search1 ? txtFolder1 : sender == btn_search2 ? txtFolder2 : txtFolder3;
            // A cancelled dialog leaves the box's text as it was.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                target.Text = folderBrowserDialog1.SelectedPath;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Choose a folder for each data folder.";
                    e2 = " not existed. Choose other folder.";
                    e3 = "Setup folder failed.";
                    break;
                case 1:
                    e1 = "请为每个数据文件夹选择一个文件夹。";
                    e2 = " 不存在。请选择另一个文件夹。";
                    e3 = "设置文件夹失败。";
                    break;
            }
            int count = GlobalVar.isOneToOne ? 1 : 3;
            // Trimming makes a box holding only spaces count as empty.
            string[] parents = { txtFolder1.Text.Trim(), txtFolder2.Text.Trim(), txtFolder3.Text.Trim() };
            string[] folders = { GlobalVar.utility.H0_folder, GlobalVar.utility.H1_folder, GlobalVar.utility.H2_folder };
            // All checks run before any copy, so a bad choice stops the move without touching the
            // disk.
            for (int i = 0; i < count; i++)
            {
                if (parents[i] == "")
                {
                    MessageBox.Show(e1);
                    return;
                }
                if (!Directory.Exists(parents[i]))
                {
                    MessageBox.Show(parents[i] + e2);
                    return;
                }
            }
            try
            {
                // The copy keeps the folder's own name, whose last letter (1, 2 or 3) tells the
                // parts apart.
                for (int i = 0; i < count; i++)
                {
                    // For example, a data folder "D:\old\Data2" with the parent "E:\new" becomes
                    // "E:\new\Data2".
                    string target = Path.Combine(parents[i], Path.GetFileName(folders[i]));
                    GlobalVar.utility.Copy(folders[i], target);
                    // The entry now holds the new path. In one-to-one mode entries 1 and 2 keep
                    // their old paths, which go unchanged into H1, H2 and the config.
                    folders[i] = target;
                }
            }
            catch
            {
                // Copies made before the failure stay on disk, but the global paths are untouched
                // because they are set after the loop.
                MessageBox.Show(e3);
                return;
            }
            GlobalVar.utility.H0_folder = folders[0];
            GlobalVar.utility.H1_folder = folders[1];
            GlobalVar.utility.H2_folder = folders[2];

            string mypara = GlobalVar.USBID + "," + GlobalVar.utility.usbKey + "," + GlobalVar.utility.KEY + "," + GlobalVar.login_name + "," + GlobalVar.passWord;
            // Fields by zero-based position: USBID 0 through installDate 6, an empty field 7, the
            // three folders 8 to 10, then ckd1_info entries 11 and 12 at their own positions, and
            // AESPass1 at 13.
            mypara = mypara + "," + GlobalVar.firstTwoLettersOfLabelNo + "," + GlobalVar.installDate + ",," + folders[0] + "," + folders[1] + "," + folders[2] + "," + GlobalVar.ckd1_info[11] + "," + GlobalVar.ckd1_info[12] + "," + GlobalVar.AESPass1;
            // Any nonzero result counts as a failed save.
            if (GlobalVar.utility.SaveConfig(mypara) != 0)
            {
                MessageBox.Show(e3);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Cancel closes without moving anything.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
