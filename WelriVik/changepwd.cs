/*
 * Changes one user's password in the users file. The OK handler checks four things in order: that
 * the user exists, that the old password matches, that the new password matches its confirmation,
 * and that it has no separator characters. The first failure shows a message and leaves the dialog
 * open. On success it changes the matching Contact inside the caller's lstContacts, writes the
 * whole list back through GlobalVar.utility.writeContact and sets DialogResult to OK. Cancel just
 * closes the dialog, so the caller gets no OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CONTACT;
using UTILITY;

namespace WelriVik
{
    /// <summary>
    /// Changes a user's password in the users file. The caller sets un and lstContacts and, after
    /// OK, reads newUsr and newPas.
    /// </summary>
    public partial class changepwd : Form
    {
        public string un { get; set; }
        /// <summary>
        /// Set by the caller before showing the dialog; it is searched by name, and the match is
        /// changed in place.
        /// </summary>
        public List<Contact> lstContacts;
        public string newUsr { get; set; }
        public string newPas { get; set; }

        private string e1 = "";
        private string e2 = "";
        private string e3 = "";
        private string e4 = "";

        public changepwd()
        {
            InitializeComponent();
        }

        private void changepwd_Load(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    Text = "Password";
                    label1.Text = "User Name";
                    label2.Text = "Old Password";
                    label3.Text = "New Password";
                    label4.Text = "Confirm Password";
                    btn_ok.Text = "OK";
                    btn_cancel.Text = "Cancel";
                    break;
                case 1:
                    Text = "密码";
                    label1.Text = "用户名";
                    label2.Text = "旧密码";
                    label3.Text = "新密码";
                    label4.Text = "确认密码";
                    btn_ok.Text = "确定";
                    btn_cancel.Text = "取消";
                    break;
            }
            // Prefills the name, but the user can edit it, and OK looks up whatever the box holds
            // then.
            txtUsr.Text = un;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // The messages are chosen on each click, with the language in force at that moment.
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Wrong user name.";
                    e2 = "Wrong password.";
                    e3 = "The new passwords are not the same.";
                    e4 = "A password can not hold ',' or ';'.";
                    break;
                case 1:
                    e1 = "用户名错.";
                    e2 = "密码无效.";
                    e3 = "两次输入的新密码不一样。";
                    e4 = "密码不能含有 ',' 或 ';'。";
                    break;
            }
            // Trimmed and lower-cased, so " Bob " looks up "bob"; a Contact stored with capitals
            // never matches.
            string loginName = txtUsr.Text.Trim().ToLower();
            // The first match wins if several contacts share the name.
            Contact user = lstContacts.FirstOrDefault(o => o.Name == loginName);
            if (user == null)
            {
                MessageBox.Show(e1);
                return;
            }
            // Exact, case-sensitive comparison after trimming only the typed text.
            if (user.Password != txtOld.Text.Trim())
            {
                MessageBox.Show(e2);
                return;
            }
            // Leading and trailing spaces are dropped from both boxes before they are compared and
            // stored.
            string password = txtNew.Text.Trim();
            if (password != txtConfirm.Text.Trim())
            {
                MessageBox.Show(e3);
                return;
            }
            // ',' and ';' separate the fields and records of the users file.
            if (password.IndexOfAny(new char[] { ',', ';' }) >= 0)
            {
                MessageBox.Show(e4);
                return;
            }
            // Changes the object held in lstContacts, so the caller's list already holds the new
            // password when writeContact saves it.
            user.Password = password;
            GlobalVar.utility.writeContact(lstContacts);
            // The lower-cased name is handed back, not the text as typed.
            newUsr = loginName;
            newPas = password;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
