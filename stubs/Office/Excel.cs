// Stand-in for the Excel interop assembly (Microsoft.Office.Interop.Excel): only the types and
// members that frm_word calls, with no behaviour. Excel itself is not here, and nothing on these
// machines can activate it, so frm_word reports that Excel is not installed.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWindowState
    {
        xlNormal = -4143
    }

    public interface Workbook
    {
        string Name { get; }
        void SaveAs(object Filename);
        void Close();
    }

    public interface Workbooks : IEnumerable
    {
        Workbook Add();
        Workbook Open(string Filename, object UpdateLinks);
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly);
    }

    public interface _Application
    {
        Workbooks Workbooks { get; }
        bool Visible { get; set; }
        XlWindowState WindowState { get; set; }
    }

    public interface Application : _Application
    {
    }
}
