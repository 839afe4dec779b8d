/*
 * Lists the stored documents and opens them, or new blank ones, in frm_word. On load it sets
 * captions from GlobalVar.lanGuage and closes at once if GlobalVar.utility is null, because the
 * list and every button depend on it. Each button goes through OpenWord, which passes the data
 * folder's paths and split settings to frm_word and shows it modally. When frm_word closes, the
 * list is rebuilt from disk so new or deleted documents appear.
 */
using System;
using System.IO;
using System.Windows.Forms;
using UTILITY;

namespace WelriVik
{
    /// <summary>
    /// The main window: lists the documents stored in the data folder and opens them, or new
    /// ones, in frm_word.
    /// </summary>
    public partial class FrmED_1 : Form
    {
        /// <summary>
        /// Error text chosen with the language in Load; it stays empty for a language value other
        /// than 0 or 1, and the captions then keep their designer text.
        /// </summary>
        private string e1 = "";

        public FrmED_1()
        {
            InitializeComponent();
        }

        private void FrmED_1_Load(object sender, EventArgs e)
        {
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    Text = GlobalVar.COMPANYNAME;
                    btn_word.Text = "New Word";
                    btn_excel.Text = "New Excel";
                    btn_ppt.Text = "New PowerPoint";
                    btn_open.Text = "Open";
                    e1 = "Data folders are not found.";
                    break;
                case 1:
                    Text = GlobalVar.COMPANYNAME_Chinese;
                    btn_word.Text = "新 Word";
                    btn_excel.Text = "新 Excel";
                    btn_ppt.Text = "新 PowerPoint";
                    btn_open.Text = "打开";
                    e1 = "数据文件夹没有找到";
                    break;
            }
            // Without the login nothing knows the data folders.
            if (GlobalVar.utility == null)
            {
                MessageBox.Show(e1);
                Close();
                return;
            }
            LoadDocuments();
        }

        /// <summary>
        /// Lists each stored document once, by its part 0 in the current data folder. The users
        /// file lies there too and is left out.
        /// </summary>
        private void LoadDocuments()
        {
            // Cleared first because OpenWord calls this again after every frm_word session, and
            // adding without clearing would duplicate entries.
            lstDocuments.Items.Clear();
            DirectoryInfo root = new DirectoryInfo(GlobalVar.rootFolder[GlobalVar.maxFolderNo]);
            // Parts of one document differ only in their number, so matching the _0 part alone
            // yields one entry per document.
            foreach (FileInfo fi in root.GetFiles("*_0" + GlobalVar.utility.CDGEXTENSION))
            {
                string name = GlobalVar.utility.GetFileNameFromELRORENFileName(fi.FullName);
                if (name != "myContact.con") lstDocuments.Items.Add(name);
            }
        }

        /// <summary>
        /// All fields are set before ShowDialog, which blocks until frm_word closes; isNew false
        /// means fileName names an existing stored document.
        /// </summary>
        private void OpenWord(bool isNew, string docType, string ext, string fileName)
        {
            frm_word frm = new frm_word(this);
            frm.isNew = isNew;
            frm.docType = docType;
            frm.ext = ext;
            frm.fileName = fileName;
            // Worked out afresh on each call from the folder picked by maxFolderNo.
            frm.nodeFullPath = GlobalVar.utility.GetNodeFullpaths(new DirectoryInfo(GlobalVar.rootFolder[GlobalVar.maxFolderNo]));
            frm.SplitNum = GlobalVar.SPLITNUM;
            frm.maxFolderNo = GlobalVar.maxFolderNo;
            frm.ShowDialog();
            // frm_word hides this window while a document is open.
            Visible = true;
            LoadDocuments();
        }

        private void btn_word_Click(object sender, EventArgs e)
        {
            OpenWord(true, "word", ".docx", "");
        }

        private void btn_excel_Click(object sender, EventArgs e)
        {
            OpenWord(true, "excel", ".xlsx", "");
        }

        private void btn_ppt_Click(object sender, EventArgs e)
        {
            OpenWord(true, "PPT", ".pptx", "");
        }

        private void btn_open_Click(object sender, EventArgs e)
        {
            if (lstDocuments.SelectedItem == null) return;
            string fileName = (string)lstDocuments.SelectedItem;
            // Lower-cased so ".XLSX" and ".xlsx" choose the same type.
            string ext = Path.GetExtension(fileName).ToLower();
            string docType = "word";
            // Prefix match: ".xlsx" and ".xls" give excel, ".pptx" gives PPT, and ".docx", ".txt"
            // or a name with no extension fall back to word.
            if (ext.StartsWith(".xls")) docType = "excel";
            else if (ext.StartsWith(".ppt")) docType = "PPT";
            OpenWord(false, docType, ext, fileName);
        }
    }
}
