/*
 * Shows a popup window that the main window owns, placed at a fixed offset from the main window's
 * top-left corner.
 */
using System.Windows;
using System.Windows.Controls;

namespace VideoCompressor.Controls.Forms
{
    /// <summary>
    /// Interaction logic for LoadAnimationPopup.xaml
    /// </summary>
    public partial class LoadAnimationPopup : Window
    {
        public LoadAnimationPopup()
        {
            InitializeComponent();
            Owner = MainWindow.Handle;
            // This relies on Owner being set just above, so a null MainWindow.Handle makes this
            // line throw.
            Left = Owner.Left + 270;
            Top = Owner.Top + 350;

        }
    }
}
