using System;
using System.Reflection;
using System.Threading;
using UTILITY;
using Xunit;

namespace WelriVik.Tests
{
    /// <summary>
    /// The start, with and without an argument, one copy at a time.
    /// </summary>
    public class ProgramTests
    {
        private static Type Program = typeof(login).Assembly.GetType("WelriVik.Program");

        /// <summary>
        /// Runs Main as a start of the program would, then lets go of its mutex as the end of that
        /// process would.
        /// </summary>
        private static System.Collections.Generic.List<string> Start(params string[] args)
        {
            return Ui.Run(() =>
            {
                try
                {
                    Program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
                }
                finally
                {
                    Mutex m = (Mutex)Program.GetField("m", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                    try { m.ReleaseMutex(); }
                    catch (ApplicationException) { }
                    m.Dispose();
                }
            });
        }

        [Fact]
        public void Without_an_argument_the_login_stops_at_the_licence_check()
        {
            Assert.Equal(new[] { "File 002 not found. " }, Start());
        }

        [Theory]
        [InlineData("/Z")]
        [InlineData("C")]
        public void A_letter_outside_the_list_or_a_letter_without_its_slash_is_refused(string argument)
        {
            Assert.Equal(new[] { " parameters is wrong" }, Start(argument));
        }

        [Fact]
        public void C_opens_the_main_window_which_closes_without_a_login()
        {
            GlobalVar.utility = null;
            GlobalVar.isTray = false;
            Assert.Equal(new[] { "Data folders are not found." }, Start("/C"));
        }

        [Fact]
        public void Other_letters_end_the_program()
        {
            GlobalVar.isTray = false;
            Assert.Empty(Start("/A"));
        }

        [Fact]
        public void A_second_copy_is_refused()
        {
            // The name is the program's product name, as Application.ProductName gives it there.
            using (Mutex running = new Mutex(true, "WelriVik"))
            {
                Assert.Equal(new[] { "Application WelriVik already running" }, Start("/C"));
                running.ReleaseMutex();
            }
        }
    }
}
