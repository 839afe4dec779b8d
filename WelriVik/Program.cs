/*
 * Entry point that lets only one copy run, takes a one-letter mode from the command line or from
 * the login form, and opens the matching window. A named mutex keyed on the product name detects a
 * running copy. The mutex is released at once, but the static field keeps its handle, so the name
 * stays taken while this process lives. With the tray setting on, the tray form gets the mode
 * letter; otherwise the switch opens FrmED_1 for six letters and returns without a window for
 * every other value.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using UTILITY;

namespace WelriVik
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the mutex handle stays referenced for the whole run.
        /// </summary>
        static Mutex m;
        [STAThread]

        static void Main(string [] args)
        {
            string entry;
            bool ret = false;            

            if (args.Length == 0)
                entry = "";
            else
                entry= args[0].ToUpper().Trim();
            
            string s1 = "";
            // The mutex is requested as initially owned; ret is true only when this call created
            // it, that is when no other process holds the same name.
            m = new Mutex(true, Application.ProductName, out ret);
            if (ret)
            {
                if (entry != "")
                {
                    entry = entry.ToUpper();
                    // Only the second character of the argument is used, so "/C" gives "C"; an
                    // argument of one character has no letter and counts as wrong.
                    if (entry.Length > 1) s1 = entry.Substring(1, 1);
                    // A command-line letter must be one of these, while the letter from the login
                    // form is not checked against this list. "/c" is upper-cased and passes as
                    // "C"; "/Z" is rejected.
                    const string S = "ABCDVEFGHWRSTUYIJKLQ";
                    if (s1 == "" || S.IndexOf(s1) == -1)
                    {
                        MessageBox.Show(" parameters is wrong");
                        return;
                    }
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    m.ReleaseMutex();
                }
                else
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    m.ReleaseMutex();
                    var frmlogin = new login();
                    var x = frmlogin.ShowDialog();

                    // Cancel on the login form ends the program before any main window opens.
                    if (x == DialogResult.Cancel)
                    {
                        Application.Exit();
                        return;
                    }
                    s1 = frmlogin.s1;
                }

                // The tray setting is read after either entry path, so it applies to command-line
                // starts and to logins alike.
                if (UTILITY.GlobalVar.isTray)
                {
                    Application.Run(new ELROREN.FrmTray(s1));
                    return;
                }
                switch (s1)
                {
                    case "A":
                        break;
                    case "E":
                        break;
                    case "M":
                        break;
                    case "R":
                        break;
                    case "I":
                        break;
                    case "0":
                        break;

                    case "B":
                        break;
                    case "F":
                        break;
                    case "N":
                        break;
                    case "S":
                        break;
                    case "J":
                        break;
                    case "1":
                        break;

                    case "C":
                        Application.Run(new FrmED_1());
                        break;
                    case "G":
                        Application.Run(new FrmED_1());
                        break;
                    case "O":
                        Application.Run(new FrmED_1());
                        break;
                    case "T":
                        Application.Run(new FrmED_1());
                        break;
                    case "K":
                        Application.Run(new FrmED_1());
                        break;
                    case "2":
                        Application.Run(new FrmED_1());
                        break;

                    case "D":
                        break;
                    case "H":
                        break;
                    case "P":
                        break;
                    case "U":
                        break;
                    case "L":
                        break;
                    case "3":
                        break;

                    case "V":
                        break;
                    case "W":
                        break;
                    case "X":
                        break;
                    case "Y":
                        break;
                    case "Q":
                        break;
                    case "4":
                        break;
                }
            }
            else
                MessageBox.Show("Application " + Application.ProductName + " already running");
        }
    }
}
