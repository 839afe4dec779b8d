/*
 * Exercises the login form and the menu handlers it offers. The constructor builds the login
 * inside Ui.Run, where its licence check shows one message. It then runs Env.Setup and adds bob,
 * password pw, flag 1, to the users file, so each test starts with admin and bob. Child dialogs
 * are driven through Ui.When, and boxes are answered by Ui. Each test checks the messages in order
 * and what ended up in GlobalVar, parameters.xml, ckd1 or the users file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Appointment;
using CONTACT;
using UTILITY;
using Xunit;

namespace WelriVik.Tests
{
    /// <summary>
    /// The login and its menu. The login is made as the program makes it, and its
    /// licence check refuses, since no key file ships; the test then sets GlobalVar and the users
    /// as a login that passed would, and uses the login's own handlers.
    /// </summary>
    public class LoginTests
    {
        private login form;
        private TextBox user, password;

        public LoginTests()
        {
            // The form has to be built on the UI thread. The licence message is the only box its
            // constructor shows.
            Assert.Equal(new[] { "File 002 not found. " }, Ui.Run(() => form = new login()));
            Env.Setup();
            form.lstContacts = GlobalVar.utility.readContact();
            form.lstContacts.Add(new Contact("bob", "pw", 1));
            // bob is added to the list read from the fresh folders and written back, so the form's
            // list and the stored file agree.
            GlobalVar.utility.writeContact(form.lstContacts);
            user = Ui.Field<TextBox>(form, "txtUsr");
            password = Ui.Field<TextBox>(form, "txtPwd");
            // Every test starts as admin with an empty password box.
            user.Text = "admin";
        }

        [Fact]
        public void Login_checks_name_and_password_and_saves_the_name()
        {
            List<string> messages = Ui.Run(() =>
            {
                // carl is not a user. "Bob" then matches bob despite the capital but has the wrong
                // password, and the third click passes.
                user.Text = "carl";
                Ui.Click(form, "OK_Click");
                user.Text = "Bob";
                password.Text = "no";
                Ui.Click(form, "OK_Click");
                password.Text = "pw";
                Ui.Click(form, "OK_Click");
            });
            Assert.Equal(new[] { "Wrong user name.", "Wrong password." }, messages);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            // bob was stored with flag 1, and logging in as him made the session read-only.
            Assert.True(GlobalVar.READONLY);
            // The name is saved as it was typed, capital included, not as it is stored in the
            // users file.
            Assert.Equal("Bob", xmlUtility.ReadXml("login_name"));
        }

        [Fact]
        public void Admin_may_log_in_with_the_usb_key()
        {
            // Admin enters the USB key set by Env.Setup as the password, which logs in without
            // making the session read-only.
            password.Text = Env.UsbKey;
            Assert.Empty(Ui.Run(() => Ui.Click(form, "OK_Click")));
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.False(GlobalVar.READONLY);
        }

        [Fact]
        public void Only_admin_with_the_password_opens_the_admin_dialogs()
        {
            List<string> messages = Ui.Run(() =>
            {
                // bob is turned away from folder setup on his name alone. Admin is then refused
                // the backup for a wrong password.
                user.Text = "bob";
                Ui.Click(form, "setfolder_Click");
                user.Text = "admin";
                password.Text = "no";
                Ui.Click(form, "backup_Click");
            });
            Assert.Equal(new[] { "Only admin can setup folder.", "Password is wrong." }, messages);
        }

        [Fact]
        public void Set_Folder_moves_the_data_folders_and_saves_ckd1()
        {
            string target = Path.Combine(Path.GetTempPath(), "welrivik-moved-" + Path.GetRandomFileName());
            // The dialog gets three existing parent folders and is expected to create data1 to
            // data3 inside them and move the data there.
            string[] parents = { target + "1", target + "2", target + "3" };
            foreach (string parent in parents) Directory.CreateDirectory(parent);
            // ckd1 is written next to the program's assembly, outside the per-test folder, so the
            // finally block deletes it to keep later runs from reading it.
            string ckd1 = Path.Combine(Path.GetDirectoryName(typeof(Utility).Assembly.Location), "ckd1");
            Ui ui = new Ui().When<FolderSetup>(setup =>
            {
                for (int i = 0; i < 3; i++) Ui.Control<TextBox>(setup, "txtFolder" + (i + 1)).Text = parents[i];
                Ui.Click(setup, "btn_ok_Click");
            });
            try
            {
                ui.Start(() => Ui.Click(form, "setfolder_Click"));
                Assert.Equal(new[] { "Exit program, run again." }, ui.Messages);
                string[] moved = parents.Select((p, i) => Path.Combine(p, "data" + (i + 1))).ToArray();
                Assert.Equal(moved, new[] { GlobalVar.utility.H0_folder, GlobalVar.utility.H1_folder, GlobalVar.utility.H2_folder });
                // Each moved folder must still hold its part of the users file, numbered by folder
                // index from 0.
                for (int i = 0; i < 3; i++) Assert.True(File.Exists(Path.Combine(moved[i], "myContact.con_" + i + ".ckd")));

                // The next start reads ckd1 with the login's key into the fields DoLoad writes.
                byte[] saved = AES.AES.AES_Decrypt(File.ReadAllBytes(ckd1), Encoding.UTF8.GetBytes(@"REPLACE_WITH_32_BYTE_AES_KEY_000"));
                // The decrypted file is the ckd1_info fields joined by commas, with the three new
                // folders replacing the old ones.
                string[] fields = GlobalVar.utility.GetString(saved).Split(',');
                Assert.Equal(new[] { "SN1", Env.UsbKey, Env.Key, "admin", "", "AC01", "2026-01-01", "" }, fields.Take(8));
                Assert.Equal(moved, fields.Skip(8).Take(3));
                // After the folders come an empty field, "0" and an empty AES pass, where
                // ckd1_info held "0" for no pass.
                Assert.Equal(new[] { "", "0", "" }, fields.Skip(11));
            }
            finally
            {
                File.Delete(ckd1);
            }
        }

        [Fact]
        public void New_User_keeps_admin_and_saves_the_changed_list_in_the_users_file()
        {
            Ui ui = new Ui().When<frm_contact>(contacts =>
            {
                DataGridView grid = Ui.Control<DataGridView>(contacts, "contactsDataGridView");
                // The inputbox gets " Carol ". Admin's row is then current, so the delete and the
                // password reset are both refused with admin's messages.
                Ui.Click(contacts, "btn_new_Click");
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Ui.Click(contacts, "btn_delete_Click");
                Ui.Click(contacts, "button1_Click");
                // Row 1 is bob. Deleting him asks the question that Answer answers with Yes.
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Ui.Click(contacts, "btn_delete_Click");
                Ui.Click(contacts, "btn_save_Click");
            });
            // The saved line shows this name trimmed and in lower case, with an empty password and
            // flag 0.
            ui.Inputs.Enqueue(" Carol ");
            // Only the delete question gets Yes, and every other box gets OK.
            ui.Answer = text => text.StartsWith("Do you want") ? DialogResult.Yes : DialogResult.OK;
            ui.Start(() => Ui.Click(form, "newuser_Click"));

            Assert.Equal(new[] { "Can not delete admin", "Can not reset admin's password.", "Do you want Delete Contact bob ?", "Exit program, run again." }, ui.Messages);
            Assert.Equal(new[] { "admin,,0", "carol,,0" }, GlobalVar.utility.readContact().Select(c => c.GetLine()));
        }

        [Fact]
        public void New_User_refuses_a_name_with_a_separator_and_saves_a_flag_changed_in_the_grid()
        {
            Ui ui = new Ui().When<frm_contact>(contacts =>
            {
                DataGridView grid = Ui.Control<DataGridView>(contacts, "contactsDataGridView");
                Ui.Click(contacts, "btn_new_Click");
                // The user unticks bob's read-only box, and the grid commits the new value.
                grid.Rows[1].Cells[2].Value = 0;
                Ui.Click(contacts, "btn_save_Click");
            });
            // "eve,1" is refused for its comma. The next inputbox then finds the queue empty and
            // is cancelled, so no user is added.
            ui.Inputs.Enqueue("eve,1");
            ui.Start(() => Ui.Click(form, "newuser_Click"));

            Assert.Equal(new[] { " Name can not hold ',' or ';'.", "Exit program, run again." }, ui.Messages);
            // bob's line now ends in 0, so the value set in the grid's third column reached the
            // file on save.
            Assert.Equal(new[] { "admin,,0", "bob,pw,0" }, GlobalVar.utility.readContact().Select(c => c.GetLine()));
        }

        [Fact]
        public void Password_changes_the_users_password_in_the_users_file()
        {
            Ui ui = new Ui().When<changepwd>(change =>
            {
                Ui.Control<TextBox>(change, "txtOld").Text = "pw";
                Ui.Control<TextBox>(change, "txtNew").Text = "new";
                Ui.Control<TextBox>(change, "txtConfirm").Text = "new";
                Ui.Click(change, "btn_ok_Click");
            });
            // The capital in "Bob" still finds bob. After the change the login's password box
            // holds the new password, and the stored line keeps flag 1.
            user.Text = "Bob";
            ui.Start(() => Ui.Click(form, "password_Click"));
            Assert.Empty(ui.Messages);
            Assert.Equal("new", password.Text);
            Assert.Equal("bob,new,1", GlobalVar.utility.readContact().Single(c => c.Name == "bob").GetLine());
        }

        [Fact]
        public void Language_saves_the_settings_to_parameters_xml()
        {
            Ui ui = new Ui().When<frmLan>(lan =>
            {
                Ui.Control<RadioButton>(lan, "rb_chinese").Checked = true;
                Ui.Control<CheckBox>(lan, "chk_tray").Checked = true;
                Ui.Click(lan, "btn_ok_Click");
            });
            ui.Start(() => Ui.Click(form, "language_Click"));
            // Choosing Chinese sets lanGuage to 1, and the tray box is saved as 1 in
            // parameters.xml while isMultiUser stays 0.
            Assert.Equal(1, GlobalVar.lanGuage);
            Assert.Equal(new[] { "1", "1", "0" }, new[] { "lan", "isTray", "isMultiUser" }.Select(xmlUtility.ReadXml));
            // The open login's menu is relabelled at once, without a restart.
            Assert.Equal("设置文件夹", Ui.Field<ToolStripMenuItem>(form, "setfolder").Text);
        }

        [Fact]
        public void Backup_then_Restore_bring_the_data_folders_back()
        {
            // The part of the users file in the second data folder is the file compared before the
            // backup and after the restore.
            string users = Path.Combine(GlobalVar.utility.H1_folder, "myContact.con_1.ckd");
            byte[] before = File.ReadAllBytes(users);
            string backupTo = Path.Combine(Path.GetTempPath(), "welrivik-backup-" + Path.GetRandomFileName());
            Directory.CreateDirectory(backupTo);
            Ui backup = new Ui().When<frm_backupfolder>(frm =>
            {
                Ui.Control<TextBox>(frm, "textBox2").Text = backupTo;
                Ui.Click(frm, "button2_Click");
            });
            backup.Start(() => Ui.Click(form, "backup_Click"));
            Assert.Equal(new[] { "Backup success." }, backup.Messages);
            // The chosen backup folder is remembered in parameters.xml.
            Assert.Equal(backupTo, xmlUtility.ReadXml("backupfolder"));
            // The backup makes exactly one folder whose name starts with ELRORENBackup, keeping
            // the data folders under their own names, as the check on data2 shows.
            string stamped = Assert.Single(Directory.GetDirectories(backupTo, "ELRORENBackup*"));
            Assert.Equal(before, File.ReadAllBytes(Path.Combine(stamped, "data2", "myContact.con_1.ckd")));

            // Deleting the part makes the restore's effect visible: it can only be back if the
            // restore copied it.
            File.Delete(users);
            Ui restore = new Ui().When<frm_restore>(frm =>
            {
                // The first click has nothing selected and is refused. Index 0 is then the backup
                // made above.
                Ui.Click(frm, "button2_Click");
                Ui.Control<ListBox>(frm, "listBox1").SelectedIndex = 0;
                Ui.Click(frm, "button2_Click");
            });
            restore.Start(() => Ui.Click(form, "restore_Click"));
            Assert.Equal(new[] { "Choose one backup.", "Restore success.", "Exit program, run again." }, restore.Messages);
            Assert.Equal(before, File.ReadAllBytes(users));
        }

        [Fact]
        public void Register_hands_the_licensing_page_the_ckd1_fields()
        {
            // The string is built from the ckd1 fields Env.Setup set: serial, label prefix, USB
            // key and key appear in that order among fixed values.
            Assert.Equal("1,SN1,AC01," + Env.UsbKey + "," + Env.Key + ",1.0,0,,,0,0,0", GlobalVar.utility.getCKDStr());
        }
    }
}
