namespace WelriVik
{
    partial class FolderSetup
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
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFolder1 = new System.Windows.Forms.TextBox();
            this.txtFolder2 = new System.Windows.Forms.TextBox();
            this.txtFolder3 = new System.Windows.Forms.TextBox();
            this.btn_search1 = new System.Windows.Forms.Button();
            this.btn_search2 = new System.Windows.Forms.Button();
            this.btn_search3 = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(400, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Choose new places for the data folders";
            // 
            // txtFolder1
            // 
            this.txtFolder1.Location = new System.Drawing.Point(12, 45);
            this.txtFolder1.Name = "txtFolder1";
            this.txtFolder1.ReadOnly = true;
            this.txtFolder1.Size = new System.Drawing.Size(320, 20);
            this.txtFolder1.TabIndex = 1;
            // 
            // txtFolder2
            // 
            this.txtFolder2.Location = new System.Drawing.Point(12, 80);
            this.txtFolder2.Name = "txtFolder2";
            this.txtFolder2.ReadOnly = true;
            this.txtFolder2.Size = new System.Drawing.Size(320, 20);
            this.txtFolder2.TabIndex = 3;
            // 
            // txtFolder3
            // 
            this.txtFolder3.Location = new System.Drawing.Point(12, 115);
            this.txtFolder3.Name = "txtFolder3";
            this.txtFolder3.ReadOnly = true;
            this.txtFolder3.Size = new System.Drawing.Size(320, 20);
            this.txtFolder3.TabIndex = 5;
            // 
            // btn_search1
            // 
            this.btn_search1.Location = new System.Drawing.Point(340, 43);
            this.btn_search1.Name = "btn_search1";
            this.btn_search1.Size = new System.Drawing.Size(75, 24);
            this.btn_search1.TabIndex = 2;
            this.btn_search1.Text = "Search";
            this.btn_search1.UseVisualStyleBackColor = true;
            this.btn_search1.Click += new System.EventHandler(this.btn_search_Click);
            // 
            // btn_search2
            // 
            this.btn_search2.Location = new System.Drawing.Point(340, 78);
            this.btn_search2.Name = "btn_search2";
            this.btn_search2.Size = new System.Drawing.Size(75, 24);
            this.btn_search2.TabIndex = 4;
            this.btn_search2.Text = "Search";
            this.btn_search2.UseVisualStyleBackColor = true;
            this.btn_search2.Click += new System.EventHandler(this.btn_search_Click);
            // 
            // btn_search3
            // 
            this.btn_search3.Location = new System.Drawing.Point(340, 113);
            this.btn_search3.Name = "btn_search3";
            this.btn_search3.Size = new System.Drawing.Size(75, 24);
            this.btn_search3.TabIndex = 6;
            this.btn_search3.Text = "Search";
            this.btn_search3.UseVisualStyleBackColor = true;
            this.btn_search3.Click += new System.EventHandler(this.btn_search_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(110, 160);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(90, 30);
            this.btn_ok.TabIndex = 7;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(230, 160);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(90, 30);
            this.btn_cancel.TabIndex = 8;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // FolderSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 205);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_search3);
            this.Controls.Add(this.btn_search2);
            this.Controls.Add(this.btn_search1);
            this.Controls.Add(this.txtFolder3);
            this.Controls.Add(this.txtFolder2);
            this.Controls.Add(this.txtFolder1);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Setup folder";
            this.Load += new System.EventHandler(this.FolderSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFolder1;
        private System.Windows.Forms.TextBox txtFolder2;
        private System.Windows.Forms.TextBox txtFolder3;
        private System.Windows.Forms.Button btn_search1;
        private System.Windows.Forms.Button btn_search2;
        private System.Windows.Forms.Button btn_search3;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}
