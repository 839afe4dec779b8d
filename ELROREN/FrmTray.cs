/*
 * Runs as a hidden form with a tray icon. The constructor stores a code string, builds a two-item
 * tray menu in the current language and shows the icon. OnLoad hides the window and calls
 * mainForm, which acts on the code. Only codes "C", "G", "O", "T", "K" and "2" open a window,
 * FrmED_1. A left click opens the tray menu, and the exit item closes the whole application.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;
using UTILITY;

namespace ELROREN
{
    public partial class FrmTray : Form
    {
        /// <summary>
        /// Lives for the form's lifetime. OnExit disposes it just before Application.Exit.
        /// </summary>
        private NotifyIcon trayIcon;
        private ContextMenu trayMenu;

        /// <summary>
        /// Code passed to the constructor. mainForm switches on it both at load and on each "Open"
        /// click.
        /// </summary>
        String s1;

        public FrmTray(String s0)
        {
            s1 = s0;

            InitializeComponent();
            // Create a simple tray menu with two items.
            trayMenu = new ContextMenu();

            // For a language value other than 0 or 1, the menu stays empty.
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    trayMenu.MenuItems.Add("1. Open User Interface", OnLogin);
                    trayMenu.MenuItems.Add("2. Terminate ELROREN", OnExit);
                    break;
                case 1:
                    trayMenu.MenuItems.Add("1. 打开用户界面", OnLogin);
                    trayMenu.MenuItems.Add("2. 终止运行CDG", OnExit);
                    break;
            }



            // Create a tray icon that uses the form's icon.
            trayIcon = new NotifyIcon();
            // Replaced by the switch below for languages 0 and 1, which both set the same text.
            trayIcon.Text = "MyTrayApp";
            trayIcon.Icon = this.Icon;

            // Add menu to tray icon and show it.
            trayIcon.ContextMenu = trayMenu;
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    trayIcon.Text = "3LuBusiness";
                    break;
                case 1:
                    trayIcon.Text = "3LuBusiness";
                    break;
            }
            trayIcon.Visible = true;

            // Left clicks are routed to trayIcon_MouseUp. Right clicks show the ContextMenu
            // directly.
            trayIcon.MouseUp += new MouseEventHandler(trayIcon_MouseUp);

        }

        /// <summary>
        /// Refuses to exit while a form named "frmText" is open: it focuses that form, explains why
        /// and returns. Otherwise it hides the listed working forms, says goodbye, removes the icon
        /// and ends the application.
        /// </summary>
        private void OnExit(object sender, EventArgs e)
        {
            String s = "";

            switch (GlobalVar.lanGuage)
            {
                case 0:
                    s = "Please close user form before Terminate ELROREN.";
                    break;
                case 1:
                    s = "请先关闭用户界面，然后 终止运行CDG。";
                    break;
            }

            foreach (Form f in Application.OpenForms)
            {
                if (f.Name == "frmText")
                {
                    f.Focus();
                    MessageBox.Show(s);
                    return;
                }
            }


            // Forms are matched by their Name property. Forms not listed here are left as they are
            // until Application.Exit closes them.
            foreach (Form f in Application.OpenForms)
            {
                if (f.Name == "FrmED" || f.Name == "frmNotes" || f.Name == "FrmED_1" || f.Name == "FrmBackup"
                    || f.Name == "FrmRestoreTxtOnly")
                {
                    f.Hide();
                }
            }

            switch (GlobalVar.lanGuage)
            {
                case 0:
                    s = "3LuBusiness terminated, thank you.";
                    break;
                case 1:
                    s = "3LuBusiness运行终止，谢谢。";
                    break;
            }
            MessageBox.Show(s);

            // Hide tray icon, otherwise it will remain shown after application terminates.
            trayIcon.Dispose();

            // Quit without further ado.
            Application.Exit();
        }

        private void OnLogin(object sender, EventArgs e)
        {
            mainForm();
        }

        /// <summary>
        /// Only the "C" group acts. If a FrmED_1 is already open, it is restored from minimized and
        /// focused. Otherwise a new one is shown modally and disposed when it closes. Every other
        /// listed code, and any unlisted code, does nothing.
        /// </summary>
        private void mainForm()
        {
            bool found = false;
            // Set the WindowState to normal if the form is minimized.

            switch (s1)
            {
                case "A":
                case "E":
                case "M":
                case "R":
                case "I":
                case "0":
                    break;
                case "B":
                case "F":
                case "N":
                case "S":
                case "J":
                case "1":
                    break;
                case "C":
                case "G":
                case "O":
                case "T":
                case "K":
                case "2":
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.Name == "FrmED_1")
                        {
                            found = true;
                            if (f.WindowState == FormWindowState.Minimized)
                                f.WindowState = FormWindowState.Normal;
                            f.Focus();
                            break;
                        }
                    }

                    if (!found)
                    {
                        WelriVik.FrmED_1 f1 = new WelriVik.FrmED_1();
                        // ShowDialog blocks, so this call, and OnLoad when called from there,
                        // returns only after FrmED_1 closes.
                        f1.ShowDialog();
                        f1.Dispose();
                    }
                    break;
                case "D":
                case "H":
                case "P":
                case "U":
                case "L":
                case "3":
                    break;
                case "V":
                case "W":
                case "X":
                case "Y":
                case "Q":
                case "4":
                    break;
            }



        }

        /// <summary>
        /// Hides the form and its taskbar entry before the base load runs, so only the tray icon is
        /// seen. The first mainForm call happens during load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Visible = false; // Hide form window.
            ShowInTaskbar = false; // Remove from taskbar.
            base.OnLoad(e);

            mainForm();

        }

        private void trayIcon_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // NotifyIcon offers no public way to open its menu, so its non-public
                // ShowContextMenu method is invoked. This makes a left click show the same menu as
                // a right click.
                MethodInfo mi = typeof(NotifyIcon).GetMethod("ShowContextMenu", BindingFlags.Instance | BindingFlags.NonPublic);
                mi.Invoke(trayIcon, null);
            }
        }
    }
}
