/*
 * Reads, creates and updates a settings document of "para" elements, each with a name and a value
 * attribute, under a "parameters" root. ReadXml and UpdateXml work on the document already held in
 * GlobalVar.xmldoc, while CreateXml writes the defaults from GetAllParams. Both writers save to
 * xmlfileFullName, which must be set before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using UTILITY;
using WelriVik;

namespace WelriVik
{
    class xmlUtility
    {
        public static String xmlfileFullName;

        public static String ReadXml(String attributeName)
        {
            XElement xmldoc = GlobalVar.xmldoc;
            var query = from el in xmldoc.Elements("para")
                        where (string)el.Attribute("name") == attributeName
                        select el;

            XElement element1 = query.FirstOrDefault();
            // A missing setting ends the whole process through Environment.Exit(0) after the
            // message, so the return below runs only when an element was found; it yields null if
            // that element has no value attribute.
            if (element1 == null)
            {
                if (GlobalVar.lanGuage == 0)
                    MessageBox.Show("Read " + attributeName + " failed.", "XML file wrong");
                else
                    MessageBox.Show("读取 " + attributeName + " 失败.", "XML文件错");
                Environment.Exit(0);
            }

            return (String)(element1.Attribute("value"));
        }

        public static List<CParam> GetAllParams()

        {  //Set Parameters
            var parameters = new List<CParam>
            {
                new CParam("backupfolder", "C:\\ELROREN_BackupFolder"),
                new CParam("login_name", "admin"),
                new CParam("lan", "0"),
                new CParam("isTray", "0"), 
                new CParam("wordTemplatePath", ""),
                new CParam("isDownloadVersion", ""),
                new CParam("excelTemplatePath", ""),
                new CParam("pptTemplatePath", ""), 
                new CParam("scanColor", "0"),
                new CParam("isMultiUser", "0"),
             };
            return parameters;
        }

        public static void CreateXml()
        {
            // The outer constructor receives an XElement and copies it, so the saved root is the
            // "parameters" element; the defaults are written to disk here but not loaded into
            // GlobalVar.xmldoc.
            var xmldoc = new XElement(
                    new XElement("parameters",
                    from p in GetAllParams()
                    select new XElement("para",
                           new XAttribute("name", p.ParaName),
                           new XAttribute("value", p.ParaValue))));
            try
            {
                xmldoc.Save(xmlfileFullName);
            }
            catch
            {
                if (GlobalVar.lanGuage == 0)
                    MessageBox.Show("Create " + xmlfileFullName + " failed.", "XML file wrong");
                else
                    MessageBox.Show("创建文件 " + xmlfileFullName + " 失败.", "XML 错");
            }
        }

        public static void UpdateXml(String attName, String attValue)
        {
            try
            {
                // Single throws when no element or more than one element has this name, or when a
                // para element lacks a name attribute; each case is caught below and only shown as
                // a message, so the caller gets no exception.
                var el = GlobalVar.xmldoc.Elements("para").Single(x => x.Attribute("name").Value == attName);
                el.SetAttributeValue("value", attValue);
                GlobalVar.xmldoc.Save(xmlfileFullName);
            }
            catch (Exception)
            {
                if (GlobalVar.lanGuage == 0)
                    MessageBox.Show("Upate " + attName + " failed.", "XML file wrong");
                else
                    MessageBox.Show("改变 " + attName  + " 失败.", "XML 错");
            }
        }

    }

    struct CParam
    {
        /// <summary>
        /// Chains to this() so the struct's backing fields are assigned before the properties are
        /// set, as C# requires for structs.
        /// </summary>
        public CParam(string n, string v) : this()
        {
            this.ParaName = n;
            this.ParaValue = v;
        }

        public string ParaName
        {
            get;
            set;
        }

        public string ParaValue
        {
            get;
            set;
        }
    }

}
