/*
 * Edits language, tray mode and multi-user mode. The caller fills lan, isTray and isMultiUser, and
 * Load shows them in the controls under captions for the current language. OK reads the controls
 * back into those properties and stores each one as a key through xmlUtility.UpdateXml. The
 * booleans are stored as "1" or "0". Cancel changes nothing.
 */
using System;
using System.Windows.Forms;
using UTILITY;

namespace WelriVik
{
    /// <summary>
    /// Language and settings. The caller sets lan, isTray and isMultiUser and reads them back
    /// after OK, which also saves them to parameters.xml.
    /// </summary>
    public partial class frmLan : Form
    {
        public int lan { get; set; }
        public bool isTray { get; set; }
        public bool isMultiUser { get; set; }

        public frmLan()
        {
            InitializeComponent();
        }

        private void frmLan_Load(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    Text = "Language";
                    chk_tray.Text = "Tray mode";
                    chk_multiuser.Text = "Multi-user";
                    btn_ok.Text = "OK";
                    btn_cancel.Text = "Cancel";
                    break;
                case 1:
                    Text = "语言";
                    chk_tray.Text = "托盘模式";
                    chk_multiuser.Text = "多用户";
                    btn_ok.Text = "确定";
                    btn_cancel.Text = "取消";
                    break;
            }
            // A lan other than 0 or 1 leaves both buttons unchecked; OK then saves 0, because only
            // a checked rb_chinese gives 1.
            rb_english.Checked = lan == 0;
            rb_chinese.Checked = lan == 1;
            chk_tray.Checked = isTray;
            chk_multiuser.Checked = isMultiUser;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            lan = rb_chinese.Checked ? 1 : 0;
            isTray = chk_tray.Checked;
            isMultiUser = chk_multiuser.Checked;
            // Saved at once, before DialogResult is set, so the file is updated even if the caller
            // ignores the result.
            xmlUtility.UpdateXml("lan", lan.ToString());
            xmlUtility.UpdateXml("isTray", isTray ? "1" : "0");
            xmlUtility.UpdateXml("isMultiUser", isMultiUser ? "1" : "0");
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
