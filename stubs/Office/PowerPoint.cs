// Stand-in for the PowerPoint interop assembly (Microsoft.Office.Interop.PowerPoint): only the
// types and members that frm_word calls, with no behaviour. PowerPoint itself is not here, and
// nothing on these machines can activate it, so frm_word reports that PowerPoint is not installed.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSlideLayout
    {
        ppLayoutText = 2
    }

    public enum PpSaveAsFileType
    {
        ppSaveAsDefault = 11
    }

    public interface CustomLayout
    {
    }

    public interface CustomLayouts
    {
        CustomLayout this[PpSlideLayout index] { get; }
    }

    public interface Master
    {
        CustomLayouts CustomLayouts { get; }
    }

    public interface _Slide
    {
    }

    public interface Slides
    {
        _Slide AddSlide(int Index, CustomLayout pCustomLayout);
    }

    public interface Presentation
    {
        Master SlideMaster { get; }
        Slides Slides { get; }
        void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts);
        void Close();
    }

    public interface Presentations
    {
        Presentation Add(MsoTriState WithWindow);
        Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow);
    }

    public interface Application
    {
        Presentations Presentations { get; }
    }
}
