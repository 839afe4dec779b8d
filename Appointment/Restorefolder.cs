/*
 * Lists the backup folders found in GlobalVar.utility.backupFolder and copies the chosen one's
 * data folders back over the live ones. Load gathers the subfolders whose names are the
 * "ELRORENBackup" prefix followed by a number, sorts them by text order (not numeric order), and
 * binds them to the list box as backup_file items. Restore finds each data folder's copy inside
 * the chosen backup by the data folder's last path segment and copies it back through
 * GlobalVar.utility.Copy. It restores one folder in one-to-one mode and three otherwise. Texts
 * follow GlobalVar.lanGuage, where 0 is English and 1 is Chinese.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using UTILITY;

namespace Appointment
{
    public class frm_restore : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listBox1;
        /// <summary>
        /// The message texts for button2_Click; they are filled in there from the current language
        /// each time it runs.
        /// </summary>
        private string e1 = "", e2 = "", e3 = "";
        public frm_restore()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        private void frm_restore_Load(object sender, EventArgs e)
        {
            // A language value other than 0 or 1 keeps the designer's English texts.
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    label1.Text = "Select a Backup to Restore";
                    button2.Text = "Restore";
                    button3.Text = "Cancel";
                    Text = "Restore Data";
                    break;
                case 1:
                    label1.Text = "选择一个备份来恢复";
                    button2.Text = "恢复";
                    button3.Text = "取消";
                    Text = "恢复数据";
                    break;
            }
            // The backups are the stamped folders that frm_backupfolder makes in the backup folder.
            List<backup_file> backups = new List<backup_file>();
            if (Directory.Exists(GlobalVar.utility.backupFolder))
            {
                string[] folders = Directory.GetDirectories(GlobalVar.utility.backupFolder, "ELRORENBackup*");
                Array.Sort(folders);
                long stamp;
                foreach (string folder in folders)
                {
                    // Folders whose suffix is not a whole number are skipped: "ELRORENBackup123"
                    // gives stamp 123, while "ELRORENBackupOld" is dropped. The first argument is
                    // the running count of accepted folders, so it follows list order.
                    if (long.TryParse(Path.GetFileName(folder).Substring("ELRORENBackup".Length), out stamp))
                        backups.Add(new backup_file(backups.Count, stamp, folder));
                }
            }
            listBox1.DisplayMember = "BackupFileName";
            listBox1.DataSource = backups;
            // Binding a data source selects the first item, so this clears it and Restore needs an
            // explicit choice.
            listBox1.SelectedIndex = -1;
        }
        private void button2_Click(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Choose one backup.";
                    e2 = "Restore success.";
                    e3 = "Restore failed.";
                    break;
                case 1:
                    e1 = "选择一个备份。";
                    e2 = "恢复成功。";
                    e3 = "恢复失败。";
                    break;
            }
            // The as-cast yields null when nothing is selected, which is caught just below.
            backup_file chosen = listBox1.SelectedItem as backup_file;
            if (chosen == null)
            {
                MessageBox.Show(e1);
                return;
            }
            // Each data folder was backed up under its own last name; one-to-one mode has only H0.
            string[] o = { GlobalVar.utility.H0_folder, GlobalVar.utility.H1_folder, GlobalVar.utility.H2_folder };
            int count = GlobalVar.isOneToOne ? 1 : 3;
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // A failure partway leaves the folders copied before it already overwritten.
                for (int i = 0; i < count; i++)
                    GlobalVar.utility.Copy(chosen.BackupFilePath + "\\" + Path.GetFileName(o[i]), o[i]);
                MessageBox.Show(e2);
                // OK tells the caller that the data was replaced.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch
            {
                // The cursor is only reset here because on success the form closes.
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(e3);
            }
        }
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(113, 340);
            this.button2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(107, 31);
            this.button2.TabIndex = 1;
            this.button2.Text = "Restore";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(263, 340);
            this.button3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(107, 31);
            this.button3.TabIndex = 2;
            this.button3.Text = "Cancel";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(67, 20);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(346, 47);
            this.label1.TabIndex = 3;
            this.label1.Text = "Select a Backup to Restore";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // listBox1
            // 
            this.listBox1.ItemHeight = 16;
            this.listBox1.Location = new System.Drawing.Point(40, 80);
            this.listBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(400, 244);
            this.listBox1.TabIndex = 0;
            // 
            // frm_restore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 395);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_restore";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Restore Data";
            this.Load += new System.EventHandler(this.frm_restore_Load);
            this.ResumeLayout(false);

        }
    }
}
