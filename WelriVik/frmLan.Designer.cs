namespace WelriVik
{
    partial class frmLan
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.rb_english = new System.Windows.Forms.RadioButton();
            this.rb_chinese = new System.Windows.Forms.RadioButton();
            this.chk_tray = new System.Windows.Forms.CheckBox();
            this.chk_multiuser = new System.Windows.Forms.CheckBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rb_english
            // 
            this.rb_english.Location = new System.Drawing.Point(30, 20);
            this.rb_english.Name = "rb_english";
            this.rb_english.Size = new System.Drawing.Size(100, 24);
            this.rb_english.TabIndex = 0;
            this.rb_english.Text = "English";
            this.rb_english.UseVisualStyleBackColor = true;
            // 
            // rb_chinese
            // 
            this.rb_chinese.Location = new System.Drawing.Point(150, 20);
            this.rb_chinese.Name = "rb_chinese";
            this.rb_chinese.Size = new System.Drawing.Size(100, 24);
            this.rb_chinese.TabIndex = 1;
            this.rb_chinese.Text = "中文";
            this.rb_chinese.UseVisualStyleBackColor = true;
            // 
            // chk_tray
            // 
            this.chk_tray.Location = new System.Drawing.Point(30, 60);
            this.chk_tray.Name = "chk_tray";
            this.chk_tray.Size = new System.Drawing.Size(220, 24);
            this.chk_tray.TabIndex = 2;
            this.chk_tray.Text = "Tray mode";
            this.chk_tray.UseVisualStyleBackColor = true;
            // 
            // chk_multiuser
            // 
            this.chk_multiuser.Location = new System.Drawing.Point(30, 95);
            this.chk_multiuser.Name = "chk_multiuser";
            this.chk_multiuser.Size = new System.Drawing.Size(220, 24);
            this.chk_multiuser.TabIndex = 3;
            this.chk_multiuser.Text = "Multi-user";
            this.chk_multiuser.UseVisualStyleBackColor = true;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(40, 140);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(90, 30);
            this.btn_ok.TabIndex = 4;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(150, 140);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(90, 30);
            this.btn_cancel.TabIndex = 5;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // frmLan
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 190);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.chk_multiuser);
            this.Controls.Add(this.chk_tray);
            this.Controls.Add(this.rb_chinese);
            this.Controls.Add(this.rb_english);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Language";
            this.Load += new System.EventHandler(this.frmLan_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton rb_english;
        private System.Windows.Forms.RadioButton rb_chinese;
        private System.Windows.Forms.CheckBox chk_tray;
        private System.Windows.Forms.CheckBox chk_multiuser;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}
