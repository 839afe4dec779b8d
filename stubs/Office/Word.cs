// Stand-in for the Word interop assembly (Microsoft.Office.Interop.Word): only the types and
// members that frm_word calls, with no behaviour. Word itself is not here, and nothing on these
// machines can activate it, so frm_word reports that Word is not installed.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatDocument = 0
    }

    public interface Window
    {
        string Caption { get; }
    }

    public interface Windows : IEnumerable
    {
    }

    public interface Paragraph
    {
    }

    public interface Paragraphs
    {
        Paragraph Add();
    }

    public interface Document
    {
        Paragraphs Paragraphs { get; }
        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments,
            ref object Password, ref object AddToRecentFiles, ref object WritePassword,
            ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData,
            ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks,
            ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks);
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Documents
    {
        Document Add();
        Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly,
            ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate,
            ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);
    }

    public interface _Application
    {
        Windows Windows { get; }
        Documents Documents { get; }
        Document ActiveDocument { get; }
        bool Visible { get; set; }
    }

    public interface Application : _Application
    {
    }
}
