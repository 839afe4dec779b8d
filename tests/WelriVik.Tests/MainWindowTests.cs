/*
 * Drives the main window FrmED_1, the document form frm_word and the tray form over documents
 * stored with Env.Store. Office is absent, so opening a document decrypts it into the temp folder
 * and then reports that the application is not installed. The tests check the decrypted copy, the
 * fields handed to frm_word, and what Close does with the copy. Close stores the copy back into
 * its shares unless the session is read-only, and keeps it while the file is held, shown by Word
 * or cannot be stored. The private fields missOffice and officeApp are set by reflection to put
 * frm_word in the state it has once Office has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UTILITY;
using Xunit;

namespace WelriVik.Tests
{
    /// <summary>
    /// The main window FrmED_1, frm_word and the tray.
    /// </summary>
    public class MainWindowTests
    {
        private static ListBox Documents(FrmED_1 main)
        {
            // The names the main window shows, read from its private list box.
            return Ui.Field<ListBox>(main, "lstDocuments");
        }

        [Fact]
        public void The_main_window_lists_the_stored_documents_without_the_users_file()
        {
            Env.Setup();
            // The users file is read here, as the login does, before the documents are stored. The
            // window's list must then hold only the two documents.
            GlobalVar.utility.readContact();
            Env.Store("b.xlsx", new byte[] { 1, 2, 3 });
            Env.Store("a.docx", new byte[] { 4, 5, 6 });
            string[] listed = null;
            Ui.Run(() =>
            {
                FrmED_1 main = new FrmED_1();
                main.Show();
                // Sorting here keeps the check independent of the order the window lists names in.
                listed = Documents(main).Items.Cast<string>().OrderBy(n => n).ToArray();
            });
            Assert.Equal(new[] { "a.docx", "b.xlsx" }, listed);
        }

        [Fact]
        public void Open_hands_frm_word_the_chosen_document_and_the_list_is_read_again_after()
        {
            Env.Setup();
            Env.Store("plan.xlsx", new byte[] { 1, 2, 3 });
            frm_word seen = null;
            int listedAfter = 0;
            Ui ui = new Ui();
            // Only the first frm_word is handled. A second document is stored while that form is
            // open, then the form is closed, so the window must read its list again afterwards.
            ui.OnForm = form =>
            {
                if (form is frm_word && seen == null)
                {
                    seen = (frm_word)form;
                    Env.Store("added.docx", new byte[] { 7 });
                    form.Close();
                }
            };
            ui.Start(() =>
            {
                FrmED_1 main = new FrmED_1();
                main.Show();
                Documents(main).SelectedItem = "plan.xlsx";
                Ui.Click(main, "btn_open_Click");
                // Read after frm_word has closed: two items, plan.xlsx and added.docx, show the
                // list was read again.
                listedAfter = Documents(main).Items.Count;
            });
            Assert.False(seen.isNew);
            // The type comes from the .xlsx extension of the chosen name.
            Assert.Equal("excel", seen.docType);
            Assert.Equal("plan.xlsx", seen.fileName);
            Assert.Equal(GlobalVar.rootFolder, seen.nodeFullPath);
            Assert.Equal(2, listedAfter);
        }

        [Fact]
        public void New_asks_for_a_name_and_refuses_an_empty_or_an_existing_one()
        {
            Env.Setup();
            Env.Store("memo.docx", new byte[] { 1 });
            bool clicked = false;
            Ui ui = new Ui();
            // The empty name is refused, then "memo" is refused because memo.docx exists, and
            // "letter" is accepted.
            foreach (string name in new[] { "", "memo", "letter" }) ui.Inputs.Enqueue(name);
            ui.OnForm = form =>
            {
                if (form is frm_word && !clicked)
                {
                    clicked = true;
                    // The clicks run from frm_word's own message loop. button1 tries Word, which
                    // is absent, and button3 closes the form.
                    form.BeginInvoke(new Action(() =>
                    {
                        Ui.Click(form, "button1_Click");
                        Ui.Click(form, "button3_Click");
                    }));
                }
            };
            ui.Start(() =>
            {
                FrmED_1 main = new FrmED_1();
                main.Show();
                Ui.Click(main, "btn_word_Click");
                // Once frm_word has closed, the main window is visible again.
                Assert.True(main.Visible);
            });
            Assert.Equal(new[] { "File Name is empty.", "memo.docx file name is existed , Try again.", "MS Word is not  installed!" }, ui.Messages);
        }

        [Fact]
        public void A_new_presentation_without_PowerPoint_says_it_is_not_installed()
        {
            Env.Setup();
            Assert.Equal(new[] { "MS powerpoint is not  installed!" }, Ui.Run(() =>
            {
                // A new document takes its name from the inputbox, fed "deck" here. Without
                // PowerPoint, only the not-installed message appears.
                frm_word ppt = new frm_word(new Form()) { isNew = true, docType = "PPT", ext = ".pptx", nodeFullPath = GlobalVar.rootFolder };
                ppt.openDoc();
            }, "deck"));
        }

        [Fact]
        public void Opening_a_stored_document_decrypts_it_into_the_temp_folder()
        {
            Env.Setup();
            // The bytes are i*7 truncated to a byte, for example index 40 gives 280 - 256 = 24, so
            // the content is long and not uniform.
            byte[] content = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
            Env.Store("report.docx", content);
            string temp = Path.Combine(GlobalVar.tempFolder, "report.docx");
            Assert.Equal(new[] { "MS Word is not  installed!" }, Ui.Run(() =>
            {
                frm_word word = new frm_word(new Form()) { docType = "word", fileName = "report.docx", nodeFullPath = GlobalVar.rootFolder };
                word.openDoc();
            }));
            // Word is missing, yet the plain copy already sits in the temp folder under the
            // document's name.
            Assert.Equal(content, File.ReadAllBytes(temp));
        }

        private static void Set(frm_word word, string field, object value)
        {
            // Sets a private instance field of frm_word, putting it in the state Office would
            // leave.
            typeof(frm_word).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(word, value);
        }

        /// <summary>
        /// Word as frm_word sees it while the document is still open: one window with its caption.
        /// </summary>
        private class WordShowing : Microsoft.Office.Interop.Word._Application, Microsoft.Office.Interop.Word.Windows, Microsoft.Office.Interop.Word.Window
        {
            public string Caption { get; set; }
            public Microsoft.Office.Interop.Word.Windows Windows { get { return this; } }
            public Microsoft.Office.Interop.Word.Documents Documents { get { return null; } }
            public Microsoft.Office.Interop.Word.Document ActiveDocument { get { return null; } }
            public bool Visible { get; set; }
            /// <summary>
            /// The single yield makes the collection hold exactly one window.
            /// </summary>
            public IEnumerator GetEnumerator() { yield return this; }
        }

        /// <summary>
        /// What Office would do here is done by the test: it marks the document as opened and
        /// writes the edited file. Office itself is gone by Close, so asking it fails.
        /// </summary>
        [Theory]
        [InlineData("report.docx", "word", false)]
        [InlineData("report.docx", "word", true)]
        [InlineData("plan.xlsx", "excel", false)]
        public void Close_stores_the_edited_document_in_its_shares_unless_read_only(string fileName, string docType, bool readOnly)
        {
            Env.Setup();
            string[] parts = Env.Store(fileName, new byte[] { 1, 2, 3 });
            string temp = Path.Combine(GlobalVar.tempFolder, fileName);
            GlobalVar.READONLY = readOnly;
            Form main = null;
            Ui.Run(() =>
            {
                main = new Form();
                frm_word word = new frm_word(main) { docType = docType, fileName = fileName, nodeFullPath = GlobalVar.rootFolder };
                word.Show();
                word.openDoc();
                // Cleared so that Close treats the copy as a document that Office has opened.
                Set(word, "missOffice", false);
                File.WriteAllBytes(temp, new byte[] { 9, 8, 7, 6 });
                // Moving the write time a minute ahead makes the copy newer than at decryption,
                // however fast the test runs.
                File.SetLastWriteTime(temp, DateTime.Now.AddMinutes(1));
                Ui.Click(word, "button3_Click");
                Assert.True(word.IsDisposed);
                Assert.True(main.Visible);
            });
            // In every case the plain copy is removed. The shares hold the new bytes, or the old
            // ones when the session is read-only.
            Assert.False(File.Exists(temp));
            byte[] stored;
            // A return of 0 is the success code, and stored receives the bytes rebuilt from the
            // parts.
            Assert.Equal(0, GlobalVar.utility.Decrypt(parts, "", 3, 0, true, out stored, true));
            Assert.Equal(readOnly ? new byte[] { 1, 2, 3 } : new byte[] { 9, 8, 7, 6 }, stored);
        }

        [Fact]
        public void Close_keeps_the_copy_while_Word_holds_or_shows_it_or_while_it_cannot_be_stored()
        {
            Env.Setup();
            Env.Store("my.report.docx", new byte[] { 1, 2, 3 });
            string temp = Path.Combine(GlobalVar.tempFolder, "my.report.docx");
            List<string> messages = Ui.Run(() =>
            {
                frm_word word = new frm_word(new Form()) { docType = "word", fileName = "my.report.docx", nodeFullPath = GlobalVar.rootFolder };
                word.Show();
                word.openDoc();
                // missOffice is cleared so each click below reaches the checks for a copy still in
                // use.
                Set(word, "missOffice", false);
                // Word can no longer be asked, but it still holds the file.
                using (File.Open(temp, FileMode.Open, FileAccess.Read, FileShare.Read))
                    Ui.Click(word, "button3_Click");
                File.WriteAllBytes(temp, new byte[] { 9 });
                File.SetLastWriteTime(temp, DateTime.Now.AddMinutes(1));
                // Where Windows hides extensions, Word shows the name without one.
                Set(word, "officeApp", new WordShowing { Caption = "my.report" });
                // The caption equals the file name without its last extension, my.report from
                // my.report.docx, so Close sees the document as still shown.
                Ui.Click(word, "button3_Click");
                Set(word, "officeApp", null);
                // With the second data folder gone its share cannot be written, so Close keeps the
                // copy and reports that it will encrypt later.
                Directory.Delete(GlobalVar.rootFolder[1], true);
                Ui.Click(word, "button3_Click");
                Assert.False(word.IsDisposed);
            });
            // The first message comes from openDoc without Word, and the next three come from the
            // three clicks.
            Assert.Equal(new[] { "MS Word is not  installed!", "Microsoft Word is open. Close it please.", "Microsoft Word is open. Close it please." }, messages.Take(3));
            Assert.Contains("Encrypt later", messages[3]);
            // The copy survives all three clicks with the bytes last written, so nothing was lost.
            Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(temp));
        }

        [Fact]
        public void The_main_window_comes_back_when_no_name_is_given_or_Office_fails()
        {
            Env.Setup();
            Env.Store("report.docx", new byte[] { 1 });
            Ui.Run(() =>
            {
                Form main = new Form();
                main.Show();
                frm_word word = new frm_word(main) { isNew = true, docType = "word", ext = ".docx", nodeFullPath = GlobalVar.rootFolder };
                word.Show();
                // No input is queued, so the name box is cancelled. frm_word then closes and shows
                // its owner again.
                Ui.Click(word, "button1_Click");
                Assert.True(word.IsDisposed && main.Visible);

                word = new frm_word(main) { docType = "word", fileName = "report.docx", nodeFullPath = GlobalVar.rootFolder };
                word.Show();
                // Office fails to start on button1. button3 still ends the form and brings the
                // owner back.
                Ui.Click(word, "button1_Click");
                Ui.Click(word, "button3_Click");
                Assert.True(word.IsDisposed && main.Visible);
            });
        }

        [Fact]
        public void The_tray_opens_the_main_window_once_and_terminates_only_without_a_frmText()
        {
            Env.Setup();
            int mainWindows = 0;
            bool reused = false;
            Ui ui = new Ui();
            ELROREN.FrmTray tray = null;
            ui.OnForm = form =>
            {
                // Only a modal FrmED_1 is handled, which is how the tray opens it.
                if (!(form is FrmED_1) || form.Modal == false) return;
                if (reused)
                {
                    // Under Mono the hidden tray form loads twice, and so opens the window again.
                    form.Close();
                    return;
                }
                reused = true;
                form.BeginInvoke(new Action(() =>
                {
                    // OnLogin while the window is already open must not open another, so exactly
                    // one FrmED_1 is counted here.
                    Ui.Click(tray, "OnLogin");
                    mainWindows = Application.OpenForms.OfType<FrmED_1>().Count();
                    form.Close();
                }));
            };
            ui.Start(() =>
            {
                tray = new ELROREN.FrmTray("C");
                tray.Show();
                // While a form named frmText is open, OnExit refuses. After it closes, the second
                // OnExit terminates.
                Form text = new Form { Name = "frmText" };
                text.Show();
                Ui.Click(tray, "OnExit");
                text.Close();
                Ui.Click(tray, "OnExit");
            });
            Assert.Equal(1, mainWindows);
            Assert.Equal(new[] { "Please close user form before Terminate ELROREN.", "3LuBusiness terminated, thank you." }, ui.Messages);
        }
    }
}
