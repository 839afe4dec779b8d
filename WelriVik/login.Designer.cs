namespace WelriVik
{
    partial class login
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox txtUsr;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem setfolder;
        private System.Windows.Forms.ToolStripMenuItem user;
        private System.Windows.Forms.ToolStripMenuItem newuser;
        private System.Windows.Forms.ToolStripMenuItem password;
        private System.Windows.Forms.ToolStripMenuItem language;
        private System.Windows.Forms.ToolStripMenuItem backupfile;
        private System.Windows.Forms.ToolStripMenuItem backup;
        private System.Windows.Forms.ToolStripMenuItem restore;
        private System.Windows.Forms.ToolStripMenuItem reg;
        private System.Windows.Forms.Button btn_manual;
        private System.Windows.Forms.ToolStripMenuItem register;
        private System.Windows.Forms.ToolStripMenuItem support;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(login));
            txtUsr = new System.Windows.Forms.TextBox();
            txtPwd = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            OK = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            label3 = new System.Windows.Forms.Label();
            menuStrip = new System.Windows.Forms.MenuStrip();
            this.setfolder = new System.Windows.Forms.ToolStripMenuItem();
            this.user = new System.Windows.Forms.ToolStripMenuItem();
            this.newuser = new System.Windows.Forms.ToolStripMenuItem();
            this.password = new System.Windows.Forms.ToolStripMenuItem();
            this.backupfile = new System.Windows.Forms.ToolStripMenuItem();
            this.backup = new System.Windows.Forms.ToolStripMenuItem();
            this.restore = new System.Windows.Forms.ToolStripMenuItem();
            this.reg = new System.Windows.Forms.ToolStripMenuItem();
            this.language = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_manual = new System.Windows.Forms.Button();
            this.register = new System.Windows.Forms.ToolStripMenuItem();
            this.support = new System.Windows.Forms.ToolStripMenuItem();
            menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtUsr
            // 
            txtUsr.Location = new System.Drawing.Point(153, 121);
            txtUsr.Margin = new System.Windows.Forms.Padding(4);
            txtUsr.Name = "txtUsr";
            txtUsr.Size = new System.Drawing.Size(276, 22);
            txtUsr.TabIndex = 0;
            // 
            // txtPwd
            // 
            txtPwd.Location = new System.Drawing.Point(153, 180);
            txtPwd.Margin = new System.Windows.Forms.Padding(4);
            txtPwd.Name = "txtPwd";
            txtPwd.PasswordChar = '*';
            txtPwd.Size = new System.Drawing.Size(276, 22);
            txtPwd.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(56, 121);
            label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(76, 16);
            label1.TabIndex = 2;
            label1.Text = "User Name";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(56, 183);
            label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(67, 16);
            label2.TabIndex = 0;
            label2.Text = "Password";
            // 
            // OK
            // 
            OK.Location = new System.Drawing.Point(120, 249);
            OK.Margin = new System.Windows.Forms.Padding(4);
            OK.Name = "OK";
            OK.Size = new System.Drawing.Size(100, 32);
            OK.TabIndex = 2;
            OK.TabStop = false;
            OK.Text = "OK";
            OK.UseVisualStyleBackColor = true;
            OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // button2
            // 
            button2.Location = new System.Drawing.Point(289, 249);
            button2.Margin = new System.Windows.Forms.Padding(4);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(100, 32);
            button2.TabIndex = 3;
            button2.Text = "Cancel";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // openFileDialog1
            // 
            openFileDialog1.FileName = "openFileDialog1";
            // 
            // label3
            // 
            label3.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label3.Location = new System.Drawing.Point(189, 47);
            label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(145, 43);
            label3.TabIndex = 4;
            label3.Text = "Login";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // menuStrip
            // 
            menuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setfolder,
            this.user,
            this.backupfile,
            this.reg,
            this.language});
            menuStrip.Location = new System.Drawing.Point(0, 0);
            menuStrip.Name = "menuStrip";
            menuStrip.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            menuStrip.Size = new System.Drawing.Size(509, 30);
            menuStrip.TabIndex = 8;
            menuStrip.Text = "Set Folder";
            // 
            // setfolder
            // 
            this.setfolder.Name = "setfolder";
            this.setfolder.Size = new System.Drawing.Size(90, 26);
            this.setfolder.Text = "Set Folder";
            setfolder.Click += new System.EventHandler(this.setfolder_Click);
            // 
            // user
            // 
            this.user.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newuser,
            this.password});
            this.user.Name = "user";
            this.user.Size = new System.Drawing.Size(52, 26);
            this.user.Text = "User";
            // 
            // newuser
            // 
            this.newuser.Name = "newuser";
            this.newuser.Size = new System.Drawing.Size(155, 26);
            this.newuser.Text = "New User";
            this.newuser.Click += new System.EventHandler(this.newuser_Click);
            // 
            // password
            // 
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(155, 26);
            this.password.Text = "Password";
            this.password.Click += new System.EventHandler(this.password_Click);
            // 
            // backupfile
            // 
            this.backupfile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backup,
            this.restore});
            this.backupfile.Name = "backupfile";
            this.backupfile.Size = new System.Drawing.Size(71, 26);
            this.backupfile.Text = "Backup";
            // 
            // backup
            // 
            this.backup.Name = "backup";
            this.backup.Size = new System.Drawing.Size(175, 26);
            this.backup.Text = "Backup Files";
            this.backup.Click += new System.EventHandler(this.backup_Click);
            // 
            // restore
            // 
            this.restore.Name = "restore";
            this.restore.Size = new System.Drawing.Size(175, 26);
            this.restore.Text = "Restore Files";
            this.restore.Click += new System.EventHandler(this.restore_Click);
            // 
            // reg
            // 
            this.reg.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.register,
            this.support});
            this.reg.Name = "reg";
            this.reg.Size = new System.Drawing.Size(76, 26);
            this.reg.Text = "Support";
            // 
            // language
            // 
            this.language.Name = "language";
            this.language.Size = new System.Drawing.Size(88, 26);
            this.language.Text = "Language";
            language.Click += new System.EventHandler(this.language_Click);
            // 
            // btn_manual
            // 
            this.btn_manual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_manual.ForeColor = System.Drawing.Color.Blue;
            this.btn_manual.Location = new System.Drawing.Point(170, 315);
            this.btn_manual.Margin = new System.Windows.Forms.Padding(4);
            this.btn_manual.Name = "btn_manual";
            this.btn_manual.Size = new System.Drawing.Size(168, 28);
            this.btn_manual.TabIndex = 10;
            this.btn_manual.Text = "button1";
            this.btn_manual.UseVisualStyleBackColor = true;
            this.btn_manual.Click += new System.EventHandler(this.btn_manual_Click);
            // 
            // register
            // 
            this.register.Name = "register";
            this.register.Size = new System.Drawing.Size(224, 26);
            this.register.Text = "Register";
            this.register.Click += new System.EventHandler(this.register_Click);
            // 
            // support
            // 
            this.support.Name = "support";
            this.support.Size = new System.Drawing.Size(224, 26);
            this.support.Text = "Support";
            this.support.Click += new System.EventHandler(this.support_Click);
            // 
            // login
            // 
            AcceptButton = OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 383);
            this.Controls.Add(this.btn_manual);
            this.Controls.Add(menuStrip);
            this.Controls.Add(label3);
            this.Controls.Add(button2);
            this.Controls.Add(OK);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(txtPwd);
            this.Controls.Add(txtUsr);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "login";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.login_Load);
            menuStrip.ResumeLayout(false);
            menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
