using System.Windows;
using System.Windows.Input;
using VideoCompressor.Controls.Forms;
using VideoCompressor.Model;
using VideoCompressor.Utils;
using VideoCompressor.ViewModel;

namespace VideoCompressor
{
    /// <summary>
    /// The main window: a header with help, settings and close, the MainView in a FormSwitcher,
    /// and the version.
    /// </summary>
    public partial class MainWindow : Window
    {
        public static MainWindow Handle;

        public MainWindow()
        {
            InitializeComponent();
            Handle = this;
            DataContext = new MainViewModel();
            new MainModel(Switcher);
            Header.MouseLeftButtonDown += OnMoveWindow;
        }

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            // A click that closed the window or opened a dialog leaves it inactive: no drag then.
            if (WindowState == WindowState.Normal && IsActive && e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        private void OnHelp(object sender, MouseButtonEventArgs e)
        {
            Helper.CreateProcess(Utils.Language.Instance.GetProgramWebsiteLink());
        }

        private void OnSettings(object sender, MouseButtonEventArgs e)
        {
            new SettingsWindow().ShowDialog();
        }

        private void OnClose(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}
