/*
 * Shows a fixed-size modal dialog, built in code on each call, with the text box preloaded from
 * value. It writes the box's text back into value and returns whichever result closed the form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ELRORENInput
{
    /// <summary>
    /// A small modal prompt for one line of text.
    /// </summary>
    public class inputbox
    {
        /// <summary>
        /// Shows value in the text box and, on OK, hands back what was typed.
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Name = "inputbox";
            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            // A button with a DialogResult closes a modal form with that result, so no click
            // handlers are needed.
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            // The client area just holds the buttons: they end at 72 + 23 = 95 of the 107 pixels.
            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            // Enter acts as OK and Esc acts as Cancel.
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            // value is overwritten even after Cancel, so callers must check the returned result
            // before using it.
            value = textBox.Text;
            // A form shown with ShowDialog is not disposed on close; the text is read first, then
            // the form is freed.
            form.Dispose();
            return dialogResult;
        }
    }
}
