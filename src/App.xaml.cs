using System.Windows;
using VideoCompressor.Controls.Forms;
using VideoCompressor.Utils;

namespace VideoCompressor
{
    /// <summary>
    /// The start: splash, main window, then the trial check at every start.
    /// </summary>
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            SplashWindow.ShowPreloader();
#if DEBUG
            Language.Instance.WriteLanguageFiles(true);
#endif
            // The splash was created first, so the main window is made the main window here.
            MainWindow = new MainWindow();
            MainWindow.Show();
            SplashWindow.CloseForm();

            // An expired trial ends the program however its window was closed.
            var testversionWindow = new TestversionWindow();
            testversionWindow.ShowDialog();
            if (testversionWindow.IsExpired)
                Shutdown();
        }

        /// <summary>
        /// Calls the program's API. VideoCompressorApiCall ignores update notices, so after an
        /// answered call the user is told that no update was found unless the check is silent. A
        /// failed call is logged by the call itself.
        /// </summary>
        public static void CheckForUpdates(bool silent)
        {
            if (new VideoCompressorApiCall().Call(C.S.ApiUrl) && !silent)
                MessageBox.Show(Language.Instance.NoUpdateFound);
        }
    }
}
