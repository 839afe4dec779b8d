// Stand-in for the shared Office types (Microsoft.Office.Core): only what frm_word uses.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}
