namespace WelriVik
{
    partial class FrmED_1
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
            this.lstDocuments = new System.Windows.Forms.ListBox();
            this.btn_word = new System.Windows.Forms.Button();
            this.btn_excel = new System.Windows.Forms.Button();
            this.btn_ppt = new System.Windows.Forms.Button();
            this.btn_open = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstDocuments
            // 
            this.lstDocuments.Location = new System.Drawing.Point(12, 12);
            this.lstDocuments.Name = "lstDocuments";
            this.lstDocuments.Size = new System.Drawing.Size(360, 290);
            this.lstDocuments.TabIndex = 0;
            // 
            // btn_word
            // 
            this.btn_word.Location = new System.Drawing.Point(390, 12);
            this.btn_word.Name = "btn_word";
            this.btn_word.Size = new System.Drawing.Size(130, 32);
            this.btn_word.TabIndex = 1;
            this.btn_word.Text = "New Word";
            this.btn_word.UseVisualStyleBackColor = true;
            this.btn_word.Click += new System.EventHandler(this.btn_word_Click);
            // 
            // btn_excel
            // 
            this.btn_excel.Location = new System.Drawing.Point(390, 56);
            this.btn_excel.Name = "btn_excel";
            this.btn_excel.Size = new System.Drawing.Size(130, 32);
            this.btn_excel.TabIndex = 2;
            this.btn_excel.Text = "New Excel";
            this.btn_excel.UseVisualStyleBackColor = true;
            this.btn_excel.Click += new System.EventHandler(this.btn_excel_Click);
            // 
            // btn_ppt
            // 
            this.btn_ppt.Location = new System.Drawing.Point(390, 100);
            this.btn_ppt.Name = "btn_ppt";
            this.btn_ppt.Size = new System.Drawing.Size(130, 32);
            this.btn_ppt.TabIndex = 3;
            this.btn_ppt.Text = "New PowerPoint";
            this.btn_ppt.UseVisualStyleBackColor = true;
            this.btn_ppt.Click += new System.EventHandler(this.btn_ppt_Click);
            // 
            // btn_open
            // 
            this.btn_open.Location = new System.Drawing.Point(390, 270);
            this.btn_open.Name = "btn_open";
            this.btn_open.Size = new System.Drawing.Size(130, 32);
            this.btn_open.TabIndex = 4;
            this.btn_open.Text = "Open";
            this.btn_open.UseVisualStyleBackColor = true;
            this.btn_open.Click += new System.EventHandler(this.btn_open_Click);
            // 
            // FrmED_1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 316);
            this.Controls.Add(this.btn_open);
            this.Controls.Add(this.btn_ppt);
            this.Controls.Add(this.btn_excel);
            this.Controls.Add(this.btn_word);
            this.Controls.Add(this.lstDocuments);
            this.MaximizeBox = false;
            this.Name = "FrmED_1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "3LuBusiness";
            this.Load += new System.EventHandler(this.FrmED_1_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox lstDocuments;
        private System.Windows.Forms.Button btn_word;
        private System.Windows.Forms.Button btn_excel;
        private System.Windows.Forms.Button btn_ppt;
        private System.Windows.Forms.Button btn_open;
    }
}
