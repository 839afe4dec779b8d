/*
 * Lets the user pick a backup folder, copies the program's data folders into a new time-stamped
 * subfolder there, and saves that folder in the settings file. On load the read-only text box
 * shows GlobalVar.utility.backupFolder, and Search can replace it from a folder dialog. Save
 * checks the folder, builds one or three source and target pairs depending on
 * GlobalVar.isOneToOne, and hands each pair to GlobalVar.utility.Copy. The folder is stored only
 * after every copy has returned.
 */
using System;
using System.Windows.Forms;
using System.IO;
using UTILITY;

namespace Appointment
{
    class backup_file
    {
        public long Rowid { get; set; }
        public long Bf_id { get; set; }
        public String BackupFilePath { get; set; }
        public String BackupFileName { get; set; }

        /// <summary>
        /// BackupFileName is taken from the path only here, so setting BackupFilePath later leaves
        /// it unchanged; for "D:\Bak\x.zip" it is "x.zip".
        /// </summary>
        public backup_file(long rowid, long bf_id, String backupFilePath)
        {
            Rowid = rowid;
            Bf_id = bf_id;
            BackupFilePath = backupFilePath;
            BackupFileName = Path.GetFileName(backupFilePath);
        }
    }

    public class frm_backupfolder : System.Windows.Forms.Form
    {
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.TextBox textBox2;
        /// <summary>
        /// Message strings shared by all handlers, and each handler refills them for the current
        /// language before using them. For a language value other than 0 or 1 they keep the text an
        /// earlier handler left, or stay empty.
        /// </summary>
        private string e1 = "", e2 = "", e3 = "";
        public frm_backupfolder()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        private void frm_backupfolder_Load(object sender, EventArgs e)
        {
            textBox2.Text = GlobalVar.utility.backupFolder;
        }
        private void button2_Click(object sender, EventArgs e)
        {
            // Both checks use the trimmed path; the messages set here are replaced by the outcome
            // texts once both checks pass.
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Choose one folder to store backup data.";
                    e2 = "Confirm delete";
                    e3 = "Backup folder not existed. Choose other folder.";
                    break;
                case 1:
                    e1 = "选择一个文件夹，存放备份。";
                    e2 = "确认删除";
                    e3 = "备份文件夹不存在。请选择另一个文件夹。";
                    break;
            }
            if (textBox2.Text.Trim() == "")
            {
                MessageBox.Show(e1);
                return;
            }
            if (!Directory.Exists(textBox2.Text.Trim()))
            {
                MessageBox.Show(e3);
                return;
            }
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Backup file not existed.";
                    e2 = "Backup success.";
                    e3 = "Backup failed.";
                    break;
                case 1:
                    e1 = "备份文件没有找到。";
                    e2 = "备份成功。";
                    e3 = "备份失败。";
                    break;
            }
            string s = textBox2.Text.Trim();
            string[] d = new string[3];
            string[] o = new string[3];
            string sub = "ELRORENBackup";
            string backupPath;
            DateTime startTime = DateTime.Now;
            startTime = startTime.ToUniversalTime();
            // The subfolder name is the fixed prefix plus the UTC start time as twelve digits, two
            // each for year, month, day, hour, minute and second, so backups started in different
            // seconds get different folders. With s = "D:\Bak" and H0_folder = "C:\Data\H0", d[0]
            // is "D:\Bak\ELRORENBackup", then the stamp, then "\H0".
            backupPath = sub + startTime.ToString("yyMMddHHmmss");
            // One-to-one mode fills and copies index 0 only; otherwise H0, H1 and H2 each get a
            // target named after their own last path segment inside the same stamped subfolder.
            if (GlobalVar.isOneToOne)
            {
                         d[0] = s + "\\" + backupPath + "\\" + Path.GetFileName(GlobalVar.utility.H0_folder);
                o[0] = GlobalVar.utility.H0_folder;
            }
            else
            {
                d[0] = s + "\\" + backupPath + "\\" + Path.GetFileName(GlobalVar.utility.H0_folder);
                o[0] = GlobalVar.utility.H0_folder;
                d[1] = s + "\\" + backupPath + "\\" + Path.GetFileName(GlobalVar.utility.H1_folder);
                o[1] = GlobalVar.utility.H1_folder;
                d[2] = s + "\\" + backupPath + "\\" + Path.GetFileName(GlobalVar.utility.H2_folder);
                o[2] = GlobalVar.utility.H2_folder;
            }
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                if (GlobalVar.isOneToOne)
                    GlobalVar.utility.Copy(o[0], d[0]);
                else
                {
                    GlobalVar.utility.Copy(o[0], d[0]);
                    GlobalVar.utility.Copy(o[1], d[1]);
                    GlobalVar.utility.Copy(o[2], d[2]);
                }
                // UpdateXml catches its own errors and shows its own message, so a failed settings
                // save never reaches the catch below and the success message still appears.
                WelriVik.xmlUtility.UpdateXml("backupfolder", s);
                GlobalVar.utility.backupFolder = s;
                MessageBox.Show(e2);
                    Close();
            }
            catch
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(e3);
            }
        }
 
        private void button4_Click(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    e1 = "Select Folder";
                    e2 = "The selected folder not existed.";
                    break;
                case 1:
                    e1 = "选择文件夹";
                    e2 = "您选定文件夹不存在。";
                    break;
            }
            folderBrowserDialog1.Description = e1;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox2.Text = folderBrowserDialog1.SelectedPath;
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
        /// <summary>
        /// Designer layout that wires Save, Cancel and Search to button2_Click, button3_Click and
        /// button4_Click, and Load to frm_backupfolder_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_backupfolder));
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(113, 282);
            this.button2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(107, 31);
            this.button2.TabIndex = 2;
            this.button2.Text = "Save";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(263, 282);
            this.button3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(107, 31);
            this.button3.TabIndex = 3;
            this.button3.Text = "Cancel";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(67, 37);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(346, 47);
            this.label1.TabIndex = 4;
            this.label1.Text = "Select a Folder for Backup";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(350, 155);
            this.button4.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(91, 28);
            this.button4.TabIndex = 6;
            this.button4.Text = "Search";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(40, 158);
            this.textBox2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(302, 22);
            this.textBox2.TabIndex = 5;
            // 
            // frm_backupfolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 415);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_backupfolder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Backup Data";
            this.Load += new System.EventHandler(this.frm_backupfolder_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
