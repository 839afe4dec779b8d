/*
 * Tests the parameter store through xmlUtility. After Env.Setup, the test reads the defaults and
 * checks an update both in memory and after reloading the file. It also checks that updating an
 * unknown name returns a failure message and leaves the file unchanged.
 */
using System.IO;
using System.Xml.Linq;
using UTILITY;
using Xunit;

namespace WelriVik.Tests
{
    /// <summary>
    /// parameters.xml is made with its defaults, read and updated.
    /// </summary>
    public class XmlUtilityTests
    {
        [Fact]
        public void Parameters_are_made_with_defaults_read_and_saved_when_updated()
        {
            Env.Setup();
            Assert.Equal("admin", xmlUtility.ReadXml("login_name"));
            Assert.Equal("0", xmlUtility.ReadXml("isTray"));

            xmlUtility.UpdateXml("login_name", "bob");
            Assert.Equal("bob", xmlUtility.ReadXml("login_name"));
            // Reloading GlobalVar.xmldoc from the file before the second read checks that
            // UpdateXml wrote bob to disk, not only to the document in memory.
            GlobalVar.xmldoc = XElement.Load(xmlUtility.xmlfileFullName);
            Assert.Equal("bob", xmlUtility.ReadXml("login_name"));
        }

        [Fact]
        public void Updating_an_unknown_name_says_so_and_saves_nothing()
        {
            Env.Setup();
            string before = File.ReadAllText(xmlUtility.xmlfileFullName);
            Assert.Equal(new[] { "Upate colour failed." }, Ui.Run(() => xmlUtility.UpdateXml("colour", "red")));
            // Comparing the raw file text before and after shows that the failed update wrote
            // nothing.
            Assert.Equal(before, File.ReadAllText(xmlUtility.xmlfileFullName));
        }
    }
}
