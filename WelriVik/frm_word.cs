/*
 * Lets the user open or create one Office document that is kept in encrypted container files, edit
 * it in Word, Excel or PowerPoint, and store it back. Open runs openDoc: it snapshots the running
 * Office processes and writes a plaintext copy into the temp folder, either by decrypting the
 * containers or by building a new file. It records that copy's write time and opens it in Office
 * through COM. Close runs button3_Click: it waits until Office no longer holds the document and
 * re-encrypts through DoSave when the write time changed and the session is not READONLY. It then
 * deletes the plaintext copy and kills Office processes missing from the snapshot.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using System.Diagnostics;

namespace  WelriVik
{
    
    public partial class frm_word : System.Windows.Forms.Form
    {
        

        #region field
        public byte[] X_original;
        /// <summary>
        /// Starts true and stays true until an Edit_ or New_ method opens Office successfully.
        /// button3_Click uses it to choose between a plain close and the full save and process
        /// cleanup.
        /// </summary>
        private bool missOffice = true;
        /// <summary>
        /// The caller's form, hidden while a document session runs and made visible again whenever
        /// this form closes.
        /// </summary>
        System.Windows.Forms.Form m_mainForm;
        /// <summary>
        /// Holds the Office Application object of whichever program opened the document, not the
        /// document itself. The cast applied to it in button3_Click must follow docType.
        /// </summary>
        private object officeApp = null;
        /// <summary>
        /// Names of the encrypted container files. openDoc and DoSave replace the whole array, so
        /// its length of 3 only applies before either runs.
        /// </summary>
        public string[] elrorenFullNames = new string[3];//full names of .elroren 
        /// <summary>
        /// e1 to e11 are scratch message strings. Each method refills them for the current language
        /// just before showing them, so one field means different things in different places: e1 is
        /// the "still open" warning in one method and the input box title in another.
        /// </summary>
        private string e1 = "";
        private string e2 = "";
        private string e3 = "";
        private string e4 = "";
        private string e5 = "";
        private string e6 = "";
        private string e7 = "";
        private string e8 = "";
        private string e9 = "";
        private string e10 = "";
        private string e11 = "";
        /// <summary>
        /// True when the user creates a new document instead of opening an existing container.
        /// </summary>
        public bool isNew = false;
        /// <summary>
        /// One of "word", "excel" or "PPT". Several branches treat any value other than "word" and
        /// "excel" as PowerPoint.
        /// </summary>
        public string docType = "";
        /// <summary>
        /// Plain file name of the document inside the temp folder. For a new document it is built
        /// from the typed name plus ext.
        /// </summary>
        public string fileName = "";
        /// <summary>
        /// Read once when the form is built. New_PPT and the PowerPoint branch of button3_Click use
        /// UTILITY.GlobalVar.tempFolder directly, so both paths name the same file only while that
        /// global keeps its value.
        /// </summary>
        private string restorFolder = UTILITY.GlobalVar.tempFolder;
        /// <summary>
        /// Process lists for each Office program, taken in openDoc before Office is started and
        /// again at close. Only the pair for the current docType is filled.
        /// </summary>
        private Process[] excelProcsOld = null;
        private Process[] excelProcsNew = null;
        private Process[] wordProcsOld = null;
        private Process[] wordProcsNew = null;
        private Process[] PPTProcsOld = null;
        private Process[] PPTProcsNew = null;
        public int SplitNum;
        /// <summary>
        /// Appended to the typed name of a new document. Example: the name "notes" with ext ".docx"
        /// gives fileName "notes.docx".
        /// </summary>
        public string ext;
        /// <summary>
        /// Write time of the plaintext copy, recorded after the copy is written and before Office
        /// opens it. A different time at close means the user saved edits.
        /// </summary>
        private DateTime beforeModifiedTime;
        private DateTime afterModifiedTime;
        public int maxFolderNo;
        /// <summary>
        /// Tree path of the document. It is passed to NodeFullPathToELRORENFullName, and its first
        /// entry is the folder for a new document's first container.
        /// </summary>
        public string[] nodeFullPath;

        #endregion


        #region constructor
        /// <summary>
        /// The main form is kept so it can be hidden during the session and shown again on every
        /// close path.
        /// </summary>
        public  frm_word(System.Windows.Forms.Form form)
        {
            this.m_mainForm = form;
            InitializeComponent();
   
        }
        #endregion


        /// <summary>
        /// Sets the label and caption from the language and docType. Language 0 gives English text
        /// and 1 gives Chinese; any other value leaves the designer text in place.
        /// </summary>
        private void frm_word_Load(object sender, EventArgs e)
        {
                switch (UTILITY.GlobalVar.lanGuage) {
                    case 0:
                        if (docType == "word")
                        {
                            this.label1.Text = "Mew Word Document";
                            this.Text = "Microsoft Word";
                        }
                        if (docType == "excel")
                        {
                            this.label1.Text = "New Excel Document";
                            this.Text = "Microsoft Excel";
                        }
                        if (docType == "PPT")
                        {
                            this.label1.Text = "New PowerPoint";
                            this.Text = "Microsoft PowerPoint";
                        }
                        this.button3.Text = "Close";
                        break;
                    case 1:   
                        if (docType == "word")
                        {
                            this.label1.Text = "微软 Word";
                            this.Text = "Microsoft Word";
                        }
                        if (docType == "excel")
                        {
                            this.label1.Text = "微软 Excel";
                            this.Text = "Microsoft Excel";
                        }
                        if (docType == "PPT")
                        {
                            this.label1.Text = "微软 PowerPoint";
                            this.Text = "Microsoft PowerPoint";
                        }
                        this.button1.Text = "打开";
                        this.button3.Text = "关闭";
                        break;
                }
                // An existing document shows its file name instead of the program label.
                if (!isNew) this.label1.Text = fileName;
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // The main form is hidden for the whole session and shown again when this form
            // closes.
            m_mainForm.Visible = false;
            if (!isNew) label1.Text = fileName;
            // With Open disabled, openDoc cannot run a second time in this form. If openDoc
            // returns early, for example because the copy is in use, the main form stays hidden
            // and Close is the only way out.
            button1.Enabled = false;
            button1.BackColor = System.Drawing.Color.LightGray;
            openDoc();
        }

        /// <summary>
        /// The form has no control box, so this button is the only way to close it, and it carries
        /// the save and process cleanup. It returns early, leaving the form open, while the
        /// document is still open in Office or its edits could not be stored.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // missOffice is still true when Office never opened a document. Nothing was restored
            // or started, so the form just closes and the main form shows again.
            if (missOffice)
            {
                this.Close();
                this.m_mainForm.Visible = true;
            }
            else
            {
                if (UTILITY.GlobalVar.lanGuage == 0)
                {
                    if (docType == "word") e1 = "Microsoft Word is open. Close it please.";
                    else if (docType == "excel") e1 = "Microsoft Excel is open. Close it please.";
                    else e1 = "Microsoft PowerPoint is open. Close it please.";
                }
                else
                {
                    if (docType == "word") e1 = "Microsoft Word 打开. 请关闭它。";
                    else if (docType == "excel") e1 = "Microsoft Excel 打开. 请关闭它。";
                    else e1 = "Microsoft PowerPoint 打开. 请关闭它。";
                }
              
                // With no plaintext copy in the temp folder there is nothing to save, so the form
                // closes without killing any Office processes.
                if (this.fileName != "" && System.IO.File.Exists(restorFolder + "\\" + fileName))
                {
             
                    if (docType == "word")
                    {
                        try {
                            // officeApp holds the Word Application, not the document, so the cast
                            // must match docType. A window caption that starts with the file name
                            // without extension shows the document, whether or not Word shows the
                            // extension. Example: "my.report.docx" matches the captions
                            // "my.report.docx" and "my.report".
                            foreach (Microsoft.Office.Interop.Word.Window theWindow in ((Microsoft.Office.Interop.Word._Application)officeApp).Windows)
                            {
                                // Message the caption
                                if (theWindow.Caption.StartsWith(Path.GetFileNameWithoutExtension(fileName)))
                                {
                                    System.Windows.Forms.MessageBox.Show(e1);
                                    return;
                                }
                            }
                        }
                        // A Word that can no longer be asked has closed the document, unless the
                        // temp file is still held, as for PowerPoint below.
                        catch(Exception ex) { if (UTILITY.GlobalVar.utility.IsFileinUse(new System.IO.FileInfo(restorFolder + "\\" + fileName))) { System.Windows.Forms.MessageBox.Show(e1); return; } }
                    }
                    else if (docType == "excel")
                    {
                        try
                        {
                            // A workbook's Name includes its extension, so the match is exact.
                            // Example: "a.xlsx" matches only a workbook named "a.xlsx" and not one
                            // named "a".
                            foreach (Microsoft.Office.Interop.Excel.Workbook theBook in ((Microsoft.Office.Interop.Excel._Application)officeApp).Workbooks)
                            {
                                // Message the caption
                                if (theBook.Name==fileName)
                                {
                                    System.Windows.Forms.MessageBox.Show(e1);
                                    return;
                                }
                            }
                        }
                        // As for Word, an Excel that can no longer be asked has closed the
                        // workbook, unless the temp file is still held.
                        catch(Exception ex) { if (UTILITY.GlobalVar.utility.IsFileinUse(new System.IO.FileInfo(restorFolder + "\\" + fileName))) { System.Windows.Forms.MessageBox.Show(e1); return; } }
                    }
                    else
                    {
                        // PowerPoint gets no window or presentation check here. The file being
                        // held open is the only sign that the presentation is still in use.
                        string fullName = UTILITY.GlobalVar.tempFolder + "\\" + fileName;
                        if (System.IO.File.Exists(fullName))
                        {
                            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fullName);
                            if (UTILITY.GlobalVar.utility.IsFileinUse(fileInfo))
                            {
                                System.Windows.Forms.MessageBox.Show(e1);
                                return;
                            }
                        }
                    }
                 
                }
                else { this.Close(); this.m_mainForm.Visible = true; return; }


                // Reached only when the plaintext copy exists and no check found it still open in
                // Office.
                System.IO.FileInfo fileInfo1 = new System.IO.FileInfo(restorFolder + "\\" + fileName);
                fileInfo1.Refresh();
                afterModifiedTime = fileInfo1.LastWriteTime;
                // Any difference counts as a change, even an earlier time. Example: a copy written
                // at 10:00:00 and saved by Office at 10:05:12 compares unequal, so DoSave runs.
                if (DateTime.Compare(beforeModifiedTime, afterModifiedTime) != 0)
                {
                    // In a READONLY session a changed copy is never encrypted back; it is deleted
                    // below like an unchanged one.
                    if(!UTILITY.GlobalVar.READONLY)
                    {
                        DoSave();
                        // DoSave deletes the plaintext copy only after a successful encrypt. While
                        // it is still there the edits are not stored, so the form stays open for
                        // another try.
                        if (System.IO.File.Exists(restorFolder + "\\" + fileName)) return;
                    }
                }
                // The plaintext copy is removed here when it was not edited or the session is
                // READONLY. File.Delete does not throw when DoSave has already deleted the file.
                System.IO.File.Delete(restorFolder + "\\" + fileName);


                // Only processes started after the snapshot in openDoc are killed, and every such
                // process with this name is killed, including ones the user started outside this
                // form.
                if (docType == "excel")
                {
                    excelProcsNew = null;
                    // GetProcessesByName takes the process name without the ".exe" extension.
                    this.excelProcsNew = Process.GetProcessesByName("EXCEL");
                    foreach (Process procNew in excelProcsNew)
                    {
                        int iMatch = 0;
                        // With an empty snapshot iMatch stays 0, so every running process of this
                        // name is killed. Example: snapshot {100}, now {100, 240}: 240 has no
                        // match and is killed, 100 is kept.
                        if (excelProcsOld.Length != 0)
                        {
                            foreach (Process procOld in excelProcsOld)
                            {
                                if (procNew.Id == procOld.Id)
                                {
                                    iMatch++;
                                }
                            }
                        }
                        if (iMatch == 0)
                        {
                            procNew.Kill();
                        }
                    }
                }
                else if (docType == "word")
                {
                    // Same new-process cleanup as for Excel, using the Word snapshot.
                    wordProcsNew = null;
                    this.wordProcsNew = Process.GetProcessesByName("WINWORD");
                    foreach (Process procNew in wordProcsNew)
                    {
                        int iMatch = 0;
                        if (wordProcsOld.Length != 0)
                        {
                            foreach (Process procOld in wordProcsOld)
                            {
                                if (procNew.Id == procOld.Id)
                                {
                                    iMatch++;
                                }
                            }
                        }
                        if (iMatch == 0)
                        {
                            procNew.Kill();
                        }
                    }


                }
                else
                {
                    // Same cleanup for PowerPoint. It also covers the instance New_PPT starts even
                    // when it only copies the template.
                    PPTProcsNew = null;
                    this.PPTProcsNew = Process.GetProcessesByName("POWERPNT");
                    foreach (Process procNew in PPTProcsNew)
                    {
                        int iMatch = 0;
                        if (PPTProcsOld.Length != 0)
                        {
                            foreach (Process procOld in PPTProcsOld)
                            {
                                if (procNew.Id == procOld.Id)
                                {
                                    iMatch++;
                                }
                            }
                        }
                        if (iMatch == 0)
                        {
                            procNew.Kill();
                        }
                    }
                }
                // Reached only after the edits were stored or no store was needed, and after the
                // cleanup.
                this.Close();
                this.m_mainForm.Visible = true;
            }
        }

        #region method

        //编辑存在的文档和新建的文档
        public void openDoc()
        {
            // openDoc sets up the messages, refuses to start while the temp copy is held open, and
            // snapshots the processes. It then either creates a new document or decrypts the
            // existing one, opens it in Office and records the write time that button3_Click
            // compares at close.
            if (UTILITY.GlobalVar.lanGuage == 0)
            {
                if (docType == "word")
                {
                    e1 = "Microsoft Word is open. Close it please.";
                    e2 = "Microsoft Word is not open. Open it please.";
                }
                else if (docType == "excel")
                {
                    e1 = "Microsoft Excel is open. Close it please.";
                    e2 = "Microsoft Excel is not open. Open it please.";
                }
                else
                {
                    e1 = "Microsoft PowerPoint is open. Close it please.";
                    e2 = "Microsoft PowerPoint is not open. Open it please.";
                }
            }
            else
            {
                if (docType == "word")
                {
                    e1 = "Microsoft Word 打开. 请关闭它。";
                    e2 = "Microsoft Word 没有打开. 请打开它";
                }
                else if (docType == "excel")
                {
                    e1 = "Microsoft Excel 打开. 请关闭它。";
                    e2 = "Microsoft Excel 没有打开. 请打开它";
                }
                else
                {
                    e1 = "Microsoft PowerPoint 打开. 请关闭它。";
                    e2 = "Microsoft PowerPoint 没有打开. 请打开它";
                }
            }

            System.IO.FileInfo fileInfo = null;
            // This check runs before the snapshot, so an early return here leaves the process
            // lists unset and missOffice true.
            if (this.fileName != "" && System.IO.File.Exists(restorFolder + "\\" + fileName))
            {
                fileInfo = new System.IO.FileInfo(restorFolder + "\\" + fileName);
                if (UTILITY.GlobalVar.utility.IsFileinUse(fileInfo))
                {
                    System.Windows.Forms.MessageBox.Show(e1);
                    return;
                }
            }
            // The snapshot must come before any Office instance is created here. Otherwise the
            // instance would look old at close and survive the cleanup.
            if (docType == "excel")
            {
                excelProcsOld = null;
                this.excelProcsOld = Process.GetProcessesByName("EXCEL");
            }
            if (docType == "word")
            {
                wordProcsOld = null;
                this.wordProcsOld = Process.GetProcessesByName("WINWORD");
            }

            if (docType == "PPT")
            {
                PPTProcsOld = null;
                this.PPTProcsOld = Process.GetProcessesByName("POWERPNT");
            }
            if (isNew)
            {
               
                //创建新的doc 
                string nameTyped = "";
                switch (UTILITY.GlobalVar.lanGuage)
                {
                    case 0:
                        e1 = "New Doc";
                        e2 = "New Doc Name:";
                        e3 = "Edit  ";
                        e4 = " file name is existed , Try again.";
                        e5 = "Cancel";
                        e6 = "File Name is empty.";
                        e7 = "File Name is too long.";
                        e11 = "Invalid Filename.";
                        break;
                    case 1:
                        e1 = "新文档";
                        e2 = "新文档名字:";
                        e3 = "编辑  ";
                        e4 = " 文件名已经存在，请重新输入名字。";
                        e5 = "取消存盘";
                        e6 = "文件名不能空。";
                        e7 = "文件名太长。";
                        e11 = "无效文件名";
                        break;
                }


               
                bool flag = true;
                // The loop repeats until a name is accepted or the dialog is cancelled. nameTyped
                // is passed by ref, so the dialog shows the last name typed again.
                while (flag)
                {
                    if (ELRORENInput.inputbox.InputBox(e1, e2,  ref nameTyped) == System.Windows.Forms.DialogResult.OK)
                    {
                        // An empty name is rejected with a message and the dialog opens again.
                        if (nameTyped == "")
                        {
                            System.Windows.Forms.MessageBox.Show(e6);
                            continue;
                        }
                        else
                            fileName = nameTyped;
                    }
                    else
                    {
                        // Cancel closes the dialog before any snapshot is used or any file is
                        // written, and the main form shows again.
                        this.Close();
                        this.m_mainForm.Visible = true;
                        return;
                    }

                    // fileName is reassigned from nameTyped on each pass, so ext is appended only
                    // once even after a rejected name.
                    fileName = fileName + ext;
                    // Only part "_0" of the container set is built here to test for a clash.
                    // Example: "notes.docx" under folder F gives F\notes.docx_0 followed by
                    // CDGEXTENSION.
                    elrorenFullNames[0] = nodeFullPath[0] + "\\" + fileName + "_0" + UTILITY.GlobalVar.utility.CDGEXTENSION;
                    // An existing container with that name sends the user back to the dialog
                    // rather than overwriting it.
                    if (System.IO.File.Exists(elrorenFullNames[0]))
                    {
                        System.Windows.Forms.MessageBox.Show(this.fileName + e4);
                    }
                    else
                    {
                        // A leftover plaintext file with the same name is removed so the New_
                        // methods write a fresh file.
                        if (File.Exists(restorFolder + "\\" + fileName))
                             File.Delete(restorFolder + "\\" + fileName);
                        flag = false;
                    }
                }




                // For a new document the write time is taken after the file is created but before
                // Office opens it. A new document the user never saves in Office is therefore
                // deleted at close and gets no container.
                System.IO.FileInfo fileInfo1 = null;
                if (docType == "word")
                {
                    New_word(restorFolder + "\\" + fileName);
                    fileInfo1 = new System.IO.FileInfo(restorFolder + "\\" + fileName);
                    fileInfo1.Refresh();
                    beforeModifiedTime = fileInfo1.LastWriteTime;
                    // The Edit_ methods overwrite missOffice, so the check below tells whether
                    // Office opened the new file.
                    Edit_word(restorFolder + "\\" + fileName);
                    if (missOffice == true)
                    {
                        if (UTILITY.GlobalVar.lanGuage == 0) e1 = "MS Word is not  installed!";
                        else e1 = "微软 Word 没有安装。";
                        System.Windows.Forms.MessageBox.Show(e1, "MS Office");
                        return;
                    }
                }
                else if (docType == "excel")
                {
                    New_Excel(restorFolder + "\\" + fileName);
                    fileInfo1 = new System.IO.FileInfo(restorFolder + "\\" + fileName);
                    fileInfo1.Refresh();
                    beforeModifiedTime = fileInfo1.LastWriteTime;
                    Edit_Excel(restorFolder + "\\" + fileName);
                    if (missOffice == true)
                    {
                        if (UTILITY.GlobalVar.lanGuage == 0) e1 = "MS Excel is not  installed!";
                        else e1 = "微软 Excel 没有安装。";
                        System.Windows.Forms.MessageBox.Show(e1, "MS Office");
                        return;
                    }
                }
                else
                {
                    // New_PPT returns false only when copying the template fails; that message has
                    // already been shown.
                    if (!New_PPT(restorFolder + "\\" + fileName)) return;
                    fileInfo1 = new System.IO.FileInfo(restorFolder + "\\" + fileName);
                    fileInfo1.Refresh();
                    beforeModifiedTime = fileInfo1.LastWriteTime;
                    Edit_PPT(restorFolder + "\\" + fileName);
                    if (missOffice == true)
                    {
                        if (UTILITY.GlobalVar.lanGuage == 0) e1 = "MS powerpoint is not  installed!";
                        else e1 = "微软 Powerpoint 没有安装。";
                        System.Windows.Forms.MessageBox.Show(e1, "MS Office");
                        return;
                    }

                }

                this.label1.Text = this.fileName;
            }
            else
            {
                if (UTILITY.GlobalVar.lanGuage == 0)
                {
                    if (docType == "word")
                    {
                        e1 = "Microsoft Word is open. Close it please.";
                        e2 = "Microsoft Word is not open. Open it please.";
                    }
                    else if (docType == "excel")
                    {
                        e1 = "Microsoft Excel is open. Close it please.";
                        e2 = "Microsoft Excel is not open. Open it please.";
                    }
                    else
                    {
                        e1 = "Microsoft PowerPoint is open. Close it please.";
                        e2 = "Microsoft PowerPoint is not open. Open it please.";
                    }
                }
                else
                {
                    if (docType == "word")
                    {
                        e1 = "Microsoft Word 在运行. 请关闭它。";
                        e2 = "Microsoft Word 没有打开. 请打开它";
                    }
                    else if (docType == "excel")
                    {
                        e1 = "Microsoft Excel 在运行. 请关闭它。";
                        e2 = "Microsoft Excel 没有打开. 请打开它";
                    }
                    else
                    {
                        e1 = "Microsoft PowerPoint 在运行. 请关闭它。";
                        e2 = "Microsoft PowerPoint 没有打开. 请打开它";
                    }
                }
                // fileInfo was set for this same path by the first check, which runs whenever this
                // file exists.
                if (System.IO.File.Exists(restorFolder + "\\" + fileName))
                {

                    if (UTILITY.GlobalVar.utility.IsFileinUse(fileInfo))
                    {
                        System.Windows.Forms.MessageBox.Show(e1);
                        return;
                    }
                    // A leftover copy is deleted so the restore writes a freshly decrypted file.
                    System.IO.File.Delete(restorFolder + "\\" + fileName);
                }
                // The container names are derived from the tree path and file name, and DoSave
                // later uses the same mapping to write back.
                elrorenFullNames = UTILITY.GlobalVar.utility.NodeFullPathToELRORENFullName(nodeFullPath, fileName, false);
                UTILITY.StruRestoreFile theStruRestoreFile = new UTILITY.StruRestoreFile();
                theStruRestoreFile.restoreFullName = restorFolder + "\\" + fileName;
                theStruRestoreFile.elrorenFullNames = elrorenFullNames;
                // The split count and folder count come from the global settings, not from the
                // SplitNum and maxFolderNo fields.
                theStruRestoreFile.split = UTILITY.GlobalVar.SPLITNUM;
                theStruRestoreFile.maxFolderNo = UTILITY.GlobalVar.maxFolderNo;
                // An empty string is taken as success. Any other text is shown, and Office is not
                // started, so missOffice stays true and Close just closes the form.
                string msg = UTILITY.GlobalVar.utility.ProcessFile_restore(theStruRestoreFile);
                if (msg != "") System.Windows.Forms.MessageBox.Show(msg, "Decrypt Error");
                if (msg == "")
                {
                    System.IO.FileInfo restoredInfo = new System.IO.FileInfo(restorFolder + "\\" + fileName);
                    restoredInfo.Refresh();
                    // The time is read right after the restore, before Office can touch the file.
                    beforeModifiedTime = restoredInfo.LastWriteTime;
                    if (docType == "word")
                    {
                        Edit_word(restorFolder + "\\" + fileName);
                        if (missOffice == true)
                        {
                            if (UTILITY.GlobalVar.lanGuage == 0) e1 = "MS Word is not  installed!";
                            else e1 = "MS Word 没有安装。";
                            System.Windows.Forms.MessageBox.Show(e1, "MS Office");
                            return;
                        }
                    }
                    if (docType == "excel")
                    {
                        Edit_Excel(restorFolder + "\\" + fileName);
                        if (missOffice == true)
                        {
                            if (UTILITY.GlobalVar.lanGuage == 0) e1 = "MS Excel is not  installed!";
                            else e1 = "MS Excel 没有安装。";
                            System.Windows.Forms.MessageBox.Show(e1, "MS Office");
                            return;
                        }
                    }
                    if (docType == "PPT")
                    {
                        Edit_PPT(restorFolder + "\\" + fileName);
                        if (missOffice == true)
                        {
                            if (UTILITY.GlobalVar.lanGuage == 0) e1 = "MS Powerpoint is not  installed!";
                            else e1 = "MS Powerpoint 没有安装。";
                            System.Windows.Forms.MessageBox.Show(e1, "MS Office");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the file in a new Excel instance. READONLY controls whether the workbook opens
        /// read-only, and any exception, including Excel not being installed, sets missOffice.
        /// </summary>
        private void Edit_Excel(String fileFullName)
        {
            //编辑已经存在的excel文档
            try
            {
                // The instance comes from a class id cast to the Excel Application interface. Each
                // call creates its own instance rather than joining a running one.
                Microsoft.Office.Interop.Excel.Application theExcel = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                // In Workbooks.Open the second argument is UpdateLinks and the third is ReadOnly.
                if (UTILITY.GlobalVar.READONLY) theExcel.Workbooks.Open(fileFullName, true, true);
                else theExcel.Workbooks.Open(fileFullName, true);
                // The instance starts hidden, so it is made visible and set to a normal window for
                // the user.
                theExcel.Visible = true;
                theExcel.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlNormal;
                officeApp = theExcel;
                missOffice = false;
            }
            catch
            {
                missOffice = true;
            }
        }
        
        /// <summary>
        /// Creates an empty Word document with one added paragraph and saves it to fileFullName.
        /// Only the document is closed; this Word instance keeps running until the close-time
        /// cleanup kills it.
        /// </summary>
        private void New_word(string fileFullName)
        {
            if (UTILITY.GlobalVar.lanGuage == 0) e1 = "Micorsoft Word is not properly installed!!";
            else e1 = "Micorsoft Word 没有安装。";
            Microsoft.Office.Interop.Word.Application theWord = null;
            try
            {
                theWord = (Microsoft.Office.Interop.Word.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046")));
                //新建一个Word文件 
                Microsoft.Office.Interop.Word.Documents theDocs = theWord.Documents;
                // Documents.Add creates a blank document in the new instance.
                Microsoft.Office.Interop.Word.Document theDoc = theDocs.Add();
                Microsoft.Office.Interop.Word.Paragraphs theParagraphs = theDoc.Paragraphs;
                Microsoft.Office.Interop.Word.Paragraph theParagraph = theParagraphs.Add();
                Microsoft.Office.Interop.Word.Document theActiveDoc = theWord.ActiveDocument;
                object fileName1 = fileFullName;
                object fileFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatDocument;
                object LockComments = Missing.Value;
                object PassWord = Missing.Value;
                object AddToRecentFiles = Missing.Value;
                object WritePassword = Missing.Value;
                object ReadOnlyRecommended = Missing.Value;
                object EmbedTrueTypeFonts = Missing.Value;
                object SaveNativePictureFormat = Missing.Value;
                object SaveFormsData = Missing.Value;
                object SaveAsAOCELetter = Missing.Value;
                object Encoding = Missing.Value;
                object InsertLineBreaks = Missing.Value;
                object AllowSubstitutions = Missing.Value;
                object LineEnding = Missing.Value;
                object AddBiDiMarks = Missing.Value;
                // Missing.Value leaves each optional SaveAs argument at Word's default; only the
                // path and save format are set.
                theActiveDoc.SaveAs(ref fileName1, ref fileFormat, ref LockComments,
                ref PassWord, ref AddToRecentFiles, ref WritePassword,
                ref ReadOnlyRecommended, ref EmbedTrueTypeFonts,
                ref SaveNativePictureFormat, ref SaveFormsData,
                ref SaveAsAOCELetter, ref Encoding, ref InsertLineBreaks,
                ref AllowSubstitutions, ref LineEnding, ref AddBiDiMarks);
                AddBiDiMarks = Missing.Value;
                InsertLineBreaks = Missing.Value;
                ReadOnlyRecommended = Missing.Value;
                // The three Missing values leave all of Close's options at their defaults.
                theDoc.Close(ref AddBiDiMarks, ref InsertLineBreaks, ref ReadOnlyRecommended);
                missOffice = false;
            }
            catch
            {
                missOffice = true;
            }
            
        }

        /// <summary>
        /// Opens the file in a new Word instance, read-only when READONLY is set. Any COM failure
        /// sets missOffice, which openDoc reports as Word not being installed.
        /// </summary>
        private void Edit_word(string fileFullName)
        {
            //编辑
            //编辑已经存在的doc文档
            try
            {
                Microsoft.Office.Interop.Word.Application theWord = (Microsoft.Office.Interop.Word.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046")));
                Microsoft.Office.Interop.Word.Document theDoc;
                if (UTILITY.GlobalVar.READONLY)
                {
                    Microsoft.Office.Interop.Word.Documents theDocs = theWord.Documents;
                    object fileName = fileFullName;
                    // ConfirmConversions is true in both branches. The branches differ only in
                    // ReadOnly, which the second leaves at Word's default.
                    object ConfirmConversions = true;
                    object ReadOnly = true;
                    object AddToRecentFiles = Missing.Value;
                    object PasswordDocument = Missing.Value;
                    object PasswordTemplate = Missing.Value;
                    object Revert = Missing.Value;
                    object WritePasswordDocument = Missing.Value;
                    object WritePasswordTemplate = Missing.Value;
                    object Format = Missing.Value;
                    object Encoding = Missing.Value;
                    object Visible = Missing.Value;
                    object OpenConflictDocument = Missing.Value;
                    object OpenAndRepair = Missing.Value;
                    object DocumentDirection = Missing.Value;
                    object NoEncodingDialog = Missing.Value;
                    theDoc = theDocs.Open(ref fileName,
                    ref ConfirmConversions, ref ReadOnly, ref AddToRecentFiles,
                    ref PasswordDocument, ref PasswordTemplate, ref Revert,
                    ref WritePasswordDocument, ref WritePasswordTemplate, ref Format,
                    ref Encoding, ref Visible, ref OpenAndRepair, ref DocumentDirection,
                    ref NoEncodingDialog, ref OpenConflictDocument);
                }
                else
                {
                    Microsoft.Office.Interop.Word.Documents theDocs = theWord.Documents;
                    object fileName = fileFullName;
                    object ConfirmConversions = true;
                    object ReadOnly = Missing.Value;
                    object AddToRecentFiles = Missing.Value;
                    object PasswordDocument = Missing.Value;
                    object PasswordTemplate = Missing.Value;
                    object Revert = Missing.Value;
                    object WritePasswordDocument = Missing.Value;
                    object WritePasswordTemplate = Missing.Value;
                    object Format = Missing.Value;
                    object Encoding = Missing.Value;
                    object Visible = Missing.Value;
                    object OpenConflictDocument = Missing.Value;
                    object OpenAndRepair = Missing.Value;
                    object DocumentDirection = Missing.Value;
                    object NoEncodingDialog = Missing.Value;
                    theDoc = theDocs.Open(ref fileName,
                        ref ConfirmConversions, ref ReadOnly, ref AddToRecentFiles,
                        ref PasswordDocument, ref PasswordTemplate, ref Revert,
                        ref WritePasswordDocument, ref WritePasswordTemplate, ref Format,
                        ref Encoding, ref Visible, ref OpenAndRepair, ref DocumentDirection,
                        ref NoEncodingDialog, ref OpenConflictDocument);
                }
                // officeApp is stored only after the open succeeded, so button3_Click can list
                // this instance's windows.
                theWord.Visible = true;
                officeApp = theWord;
                missOffice = false;
            }
            catch
            {
                missOffice = true;
            }
        }

        /// <summary>
        /// Writes a new presentation to the temp folder. When samplePPT.pptx sits next to the
        /// executable it is copied; otherwise one is built through COM. It returns false only when
        /// the copy fails.
        /// </summary>
        private bool New_PPT(string fileFullName)
        {
            if (UTILITY.GlobalVar.lanGuage == 0)
            {
                e1 = "Micorsoft PowerPoint is not properly installed!!";
                e2 = " not existed.";
                e3 = " copy failed.";
            }
            else
            {
                e1 = "Micorsoft PowerPoint 没有安装。";
                e2 = " 不存在。";
                e3 = " 复制失败。";
            }


            Microsoft.Office.Interop.PowerPoint.Application theApp = null;
            // This instance is created even when the template is copied. It is a new process, so
            // the close-time cleanup kills it.
            // Where PowerPoint cannot be started theApp stays null, and the failure is reported
            // through missOffice as for the other Office programs.
            try { theApp = (Microsoft.Office.Interop.PowerPoint.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B"))); }
            catch { }

            // The template is looked up in the application's startup folder.
            string path = System.Windows.Forms.Application.StartupPath + "\\samplePPT.pptx";
            // destFileName keeps only the file name of fileFullName and puts it in the global temp
            // folder.
            string destFileName = UTILITY.GlobalVar.tempFolder + "\\" + System.IO.Path.GetFileName(fileFullName);
            if (!System.IO.File.Exists(path)){
                // The presentation is added without a window. When theApp is null, the call throws
                // and the catch sets missOffice.
                try
                {
                    //建立新的ppt文档
                    Microsoft.Office.Interop.PowerPoint.Presentation thePresentation = theApp.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoFalse);

                    // The ppLayoutText enum value is used as an index into the slide master's
                    // custom layouts.
                    Microsoft.Office.Interop.PowerPoint.CustomLayout customLayout = thePresentation.SlideMaster.CustomLayouts[Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutText];

                    Microsoft.Office.Interop.PowerPoint.Slides oSlides = thePresentation.Slides;

                    Microsoft.Office.Interop.PowerPoint._Slide oSlide;

                    // A single slide is inserted at position 1.
                    oSlide = oSlides.AddSlide(1, customLayout);

               

                    // The presentation is saved in PowerPoint's default format, and the last
                    // argument leaves TrueType fonts unembedded.
                    thePresentation.SaveAs(fileFullName, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoFalse);

                    thePresentation.Close();
                    missOffice = false;
                }
                catch
                {
                    missOffice = true;
                }
                // True is returned even when the build failed. The failure is carried by
                // missOffice, and Edit_PPT sets that flag again.
                return true;
               
            }
            else
            {
                try
                {
                    // The copy overwrites any existing file of that name.
                    System.IO.File.Copy(path, destFileName, true);
                    return true;
                }
                catch
                {
                    // Catch exception.
                    System.Windows.Forms.MessageBox.Show(System.IO.Path.GetFileName(path)+e3);
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds an empty workbook and saves it to fileFullName. Only the workbook is closed; this
        /// Excel instance stays running until the close-time cleanup kills it.
        /// </summary>
        private void New_Excel(string fileFullName)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Application theExcel = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                Microsoft.Office.Interop.Excel.Workbook theBook = theExcel.Workbooks.Add();
                theBook.SaveAs(fileFullName);
                theBook.Close();
                // openDoc calls Edit_Excel right after this, which sets missOffice again.
                missOffice = false;
            }
            catch
            {
                missOffice = true;
            }
        }

        /// <summary>
        /// Opens the file in a new PowerPoint instance with a window. READONLY decides the
        /// read-only flag, and failures set missOffice.
        /// </summary>
        private void Edit_PPT(string fileFullName)
        {
            try
            {
                Microsoft.Office.Interop.PowerPoint.Application theApp = null;
                theApp = (Microsoft.Office.Interop.PowerPoint.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B")));
                Microsoft.Office.Interop.PowerPoint.Presentations presentations = theApp.Presentations;
                Microsoft.Office.Interop.PowerPoint.Presentation presentation;
                // The arguments of Presentations.Open are ReadOnly, Untitled and WithWindow, in
                // that order.
                if (UTILITY.GlobalVar.READONLY) presentation = presentations.Open(fileFullName, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
                else presentation = presentations.Open(fileFullName, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
                officeApp = theApp;
                missOffice = false;
            }
            catch
            {
                missOffice = true;
            }
        }

        /// <summary>
        /// Kills every process with the given name, not only those started by this form. An
        /// exception ends the loop, so later processes in the list are left running.
        /// </summary>
        private void KillProcess(string processName)
        {
            //此进程既可以结束那些有图形界面的进程，也可以结束没有图形界面的进程
            //得到所有打开的进程
            try
            {
                foreach (Process thisproc in Process.GetProcessesByName(processName))
                {
                    thisproc.Kill();
                }
            }
            catch (Exception Exc)
            {
                // 没有进程运行的可能~      
            }
        }

        /// <summary>
        /// Encrypts the plaintext copy back into its containers and deletes the copy only on
        /// success. button3_Click relies on that deletion to tell whether the edits were stored.
        /// </summary>
        private void DoSave()
        {
            switch (UTILITY.GlobalVar.lanGuage)
            {
                case 0:
                    e3 = "Directory ";
                    e4 = " not existed. Encryption failed.";
                    break;
                case 1:
                    e3 = "目录 ";
                    e4 = " 不存在，加密失败。";
                    break;
            }
            
            if (UTILITY.GlobalVar.lanGuage == 0)
            {
                if (docType == "word")
                {
                    e1 = "Microsoft Word is open. Close it please.";
                    e2 = "Microsoft Word is not open. Open it please.";
                }
                else if (docType == "excel")
                {
                    e1 = "Microsoft Excel is open. Close it please.";
                    e2 = "Microsoft Excel is not open. Open it please.";
                }
                else
                {
                    e1 = "Microsoft PowerPoint is open. Close it please.";
                    e2 = "Microsoft PowerPoint is not open. Open it please.";
                }
            }
            else
            {
                if (docType == "word")
                {
                    e1 = "Microsoft Word 打开. 请关闭它。";
                    e2 = "Microsoft Word 没有打开. 请打开它";
                    e5 = "Word file not existed.";
                }
                else if (docType == "excel")
                {
                    e1 = "Microsoft Excel 打开. 请关闭它。";
                    e2 = "Microsoft Excel 没有打开. 请打开它";
                    e5 = "Excell file not existed.";
                }
                else
                {
                    e1 = "Microsoft PowerPoint 打开. 请关闭它。";
                    e2 = "Microsoft PowerPoint 没有打开. 请打开它";
                    e5 = "PowerPoint file not existed.";
                }
            }
            // A copy that Office still holds is not encrypted, and the method returns with the
            // copy left in place.
            if (this.fileName != "" && System.IO.File.Exists(restorFolder + "\\" + fileName))
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(restorFolder + "\\" + fileName);
                if (UTILITY.GlobalVar.utility.IsFileinUse(fileInfo))
                {
                    System.Windows.Forms.MessageBox.Show(e1);
                    return;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(e5);
                return;
            }
           
            // The check uses the container name already held: the one built in openDoc for a new
            // document, or the mapped one for an existing document. A missing folder stops the
            // encrypt, and the copy remains.
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(elrorenFullNames[0])))
            {
                MessageBox.Show(e3 + Path.GetDirectoryName(elrorenFullNames[0]) + e4);
                return;
            }
            // The names are recomputed from the tree path, so the full set of container names is
            // written and not just part "_0".
            elrorenFullNames = UTILITY.GlobalVar.utility.NodeFullPathToELRORENFullName(nodeFullPath, fileName, false);
            UTILITY.StruFile theStruFile = new UTILITY.StruFile();
            theStruFile.fileFullName = restorFolder + "\\" + fileName;
            theStruFile.elrorenFullNames = elrorenFullNames;
            theStruFile.split = UTILITY.GlobalVar.SPLITNUM;
            // An empty return string means success; any other text is shown as an encrypt error.
            string msg = UTILITY.GlobalVar.utility.Process_Encrypt(theStruFile, true);
            if (msg != "") System.Windows.Forms.MessageBox.Show(msg, "Encrypt Error");
            if (msg == "")
            {
                // Deleting the copy only after success is what lets button3_Click keep the form
                // open when encryption failed.
                if (System.IO.File.Exists(restorFolder + "\\" + fileName)) System.IO.File.Delete(restorFolder + "\\" + fileName);
            }
            // The status label's colour is reset on every path that reaches the encrypt step,
            // whether or not it succeeded.
            toolStripStatusLabel1.ForeColor = SystemColors.ControlText;
        }
        #endregion
    }
}
