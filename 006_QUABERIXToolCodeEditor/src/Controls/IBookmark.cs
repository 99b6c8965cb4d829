/*
 * Describes a bookmark as an image at a line number with a stacking order.
 */
using System.Windows.Media;

namespace QUABERIX.Tool.CodeEditor.Controls
{
    public interface IBookmark
    {
        ImageSource Image { get; set; }
        int LineNumber { get; set; }
        int ZOrder { get; set; }
    }
}
