/*
 * Opens a popup window owned by the main window and placed at a fixed offset from it.
 */
namespace VideoCompressor.Controls.Forms
{
    using System.Windows;
    /// <summary>
    /// Interaction logic for LoadAnimationPopup.xaml
    /// </summary>
    public partial class LoadAnimationPopup : Window
    {
        public LoadAnimationPopup()
        {
            InitializeComponent();
            Owner = MainWindow.Handle;
            // Owner has to be set first, because this position and Top are computed from the
            // owner's position.
            Left = Owner.Left + 270;
            Top = Owner.Top + 350;
        }
    }
}
