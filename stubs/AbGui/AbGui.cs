// Stand-in for the maker's AbGui library (not available), written from what VideoCompressor calls.
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace AbGui
{
    /// <summary>
    /// Holds the view that a window shows.
    /// </summary>
    public class FormSwitcher : ContentControl
    {
    }

    /// <summary>
    /// Clickable text; the window hooks its MouseDown.
    /// </summary>
    public class Link : TextBlock
    {
        public Link()
        {
            Cursor = Cursors.Hand;
            TextDecorations = System.Windows.TextDecorations.Underline;
        }
    }
}

namespace AbGui.Converters
{
    /// <summary>
    /// Only the language type that localized format strings are looked up on. No WPF type is
    /// named here, so the class loads where WPF is absent.
    /// </summary>
    public class StringToLocalizedStringFormatConverter
    {
        public static Type DefaultLanguageTypeToApplyToConversions { get; set; }
    }
}
