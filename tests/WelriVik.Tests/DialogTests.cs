/*
 * Drives FolderSetup and changepwd on the shared UI thread with input each dialog must refuse.
 * Each test checks the messages in the order they appear. It then checks that nothing was saved:
 * the first data folder is the one Env.Setup set, and the user's password is still the old one.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CONTACT;
using UTILITY;
using Xunit;

namespace WelriVik.Tests
{
    /// <summary>
    /// The refusals of the login's dialogs, each of which leaves the dialog open.
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void FolderSetup_refuses_an_empty_or_a_missing_folder()
        {
            Env.Setup();
            string data = GlobalVar.utility.H0_folder;
            FolderSetup setup = null;
            string missing = Path.Combine(Path.GetTempPath(), "welrivik-none-" + Path.GetRandomFileName());
            // The first click has only the first folder filled and gets the empty-folder message.
            // The second fills all three, but the second path uses a random name that is never
            // created, so its message names that path.
            Assert.Equal(new[] { "Choose a folder for each data folder.", missing + " not existed. Choose other folder." }, Ui.Run(() =>
            {
                setup = new FolderSetup();
                setup.Show();
                Ui.Control<TextBox>(setup, "txtFolder1").Text = Path.GetTempPath();
                Ui.Click(setup, "btn_ok_Click");
                Ui.Control<TextBox>(setup, "txtFolder2").Text = missing;
                Ui.Control<TextBox>(setup, "txtFolder3").Text = Path.GetTempPath();
                Ui.Click(setup, "btn_ok_Click");
                Assert.False(setup.IsDisposed);
            }));
            Assert.Equal(data, GlobalVar.utility.H0_folder);
        }

        [Fact]
        public void changepwd_refuses_a_wrong_old_password_different_new_ones_and_separators()
        {
            Env.Setup();
            changepwd change = null;
            Assert.Equal(new[] { "Wrong password.", "The new passwords are not the same.", "A password can not hold ',' or ';'.", "A password can not hold ',' or ';'." }, Ui.Run(() =>
            {
                // The dialog is given this list itself, so the last check reads the password from
                // the very object the dialog worked on.
                change = new changepwd { un = "bob", lstContacts = new[] { new Contact("bob", "pw", 0) }.ToList() };
                change.Show();
                TextBox old = Ui.Control<TextBox>(change, "txtOld"), fresh = Ui.Control<TextBox>(change, "txtNew"), confirm = Ui.Control<TextBox>(change, "txtConfirm");
                old.Text = "nope";
                Ui.Click(change, "btn_ok_Click");
                old.Text = "pw";
                fresh.Text = "one";
                confirm.Text = "two";
                Ui.Click(change, "btn_ok_Click");
                // New and confirm are set equal for each bad value, so only the separator rule can
                // refuse them, once for ',' and once for ';'.
                foreach (string bad in new[] { "a,b", "a;b" })
                {
                    fresh.Text = confirm.Text = bad;
                    Ui.Click(change, "btn_ok_Click");
                }
                Assert.False(change.IsDisposed);
            }));
            Assert.Equal("pw", change.lstContacts[0].Password);
        }
    }
}
