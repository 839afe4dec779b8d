using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestCollectionOrderer("WelriVik.Tests.ByName", "WelriVik.Tests")]
[assembly: TestCaseOrderer("WelriVik.Tests.ByName", "WelriVik.Tests")]

namespace WelriVik.Tests
{
    /// <summary>
    /// Runs the tests in the order of their names, every time, so that a run is repeatable: all of
    /// them share one UI thread.
    /// </summary>
    public class ByName : ITestCaseOrderer, ITestCollectionOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(test => test.DisplayName, StringComparer.Ordinal);
        }

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(collection => collection.DisplayName, StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// Runs a piece of the program on its own STA thread, as its UI thread, and answers the modal
    /// boxes it opens: each message box is recorded and answered with Answer, each inputbox gets
    /// the next of Inputs or is cancelled when none is left, and every other open form is handed
    /// to OnForm. Forms still open at the end are closed.
    /// </summary>
    internal class Ui
    {
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<string> Inputs = new Queue<string>();
        public Func<string, DialogResult> Answer = text => DialogResult.OK;
        public Action<Form> OnForm = form => { };

        /// <summary>
        /// Acts once on the first open form of type T, from its own message loop.
        /// </summary>
        public Ui When<T>(Action<T> act) where T : Form
        {
            bool done = false;
            OnForm = form =>
            {
                if (done || !(form is T)) return;
                done = true;
                form.BeginInvoke(new Action(() => act((T)form)));
            };
            return this;
        }

        public static List<string> Run(Action body, params string[] inputs)
        {
            Ui ui = new Ui();
            foreach (string input in inputs) ui.Inputs.Enqueue(input);
            ui.Start(body);
            return ui.Messages;
        }

        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static bool stuck;

        /// <summary>
        /// The program has one UI thread, and Application.Exit leaves its quit message on that
        /// thread's queue; so every piece runs on this one thread, as in the program.
        /// </summary>
        private static readonly Thread uiThread = StartUiThread();

        private static Thread StartUiThread()
        {
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        public void Start(Action body)
        {
            if (stuck) throw new TimeoutException("an earlier test left the UI thread waiting");
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                // An exception from a message would make Mono call Application.Exit; it is the
                // piece's error instead. Under Mono a window of a disposed form can still be asked
                // to paint, which fails with ObjectDisposedException: that is Mono's, not the
                // program's.
                ThreadExceptionEventHandler failed = (s, e) => { if (error == null && !(e.Exception is ObjectDisposedException)) error = e.Exception; };
                Application.ThreadException += failed;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => Tick();
                timer.Start();
                try { body(); }
                catch (Exception ex) { error = ex; }
                timer.Dispose();
                // A quit that Application.Exit left behind ends here, not in the next piece.
                Application.DoEvents();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                Application.ThreadException -= failed;
                done.Set();
            });
            if (!done.Wait(TimeSpan.FromSeconds(60)))
            {
                stuck = true;
                throw new TimeoutException("the UI did not finish; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.Name)) + "; messages: " + string.Join(" | ", Messages));
            }
            if (error is TargetInvocationException) error = error.InnerException;
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        private void Tick()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.IsDisposed || !form.Visible) continue;
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(form));
                    form.DialogResult = Answer((string)text.GetValue(form));
                }
                else if (form.Name == "inputbox")
                {
                    if (Inputs.Count == 0)
                        form.DialogResult = DialogResult.Cancel;
                    else
                    {
                        form.Controls.OfType<TextBox>().First().Text = Inputs.Dequeue();
                        form.DialogResult = DialogResult.OK;
                    }
                }
                else
                    OnForm(form);
            }
        }

        /// <summary>
        /// Calls a form's private event handler, as a click on its control does.
        /// </summary>
        public static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        public static T Control<T>(Form owner, string name) where T : Control
        {
            return (T)owner.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }
    }
}
