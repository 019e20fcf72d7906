/*
 * Settings dialog that shows the version, the available languages and the default output
 * directory, and lets the user change the language and the output folder, open the logs folder,
 * start the translation editor or check for updates. The constructor fills every control and
 * stores the instance in the static Handle, which the close and drag handlers then act on. Each
 * new window overwrites Handle, so those handlers always target the most recently built instance.
 */
using AbGui;
using System;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using VideoCompressor.Utils;
using System.Diagnostics;
using AbFlexTrans;
using AbSettings;

namespace VideoCompressor.Controls.Forms
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        #region GUI Mechanism

        #region GUI default

        public static SettingsWindow Handle;

        public SettingsWindow()
        {
            InitializeComponent();

            // The version line is the year followed by the application version in parentheses.
            VersionNr.Text = string.Format("{0} ({1})", G.S.Year, G.S.AppVersion);


            // The list is cleared first so it holds only what G.GetLanguages returns; the current
            // language is then selected, which highlights an entry only if that object matches one
            // of the added items.
            languageList.Items.Clear();
            foreach (var l in G.GetLanguages())
            {
                languageList.Items.Add(l);
            }
            this.languageList.SelectedItem = AbSettings.G.Language;

            // FindResource throws if no resource with the key "static_C" is in scope.
            DataContext = FindResource("static_C");
            Handle = this;
            // With MainWindow as owner, WPF keeps this dialog above the main window and minimizes
            // and closes it along with it.
            this.Owner = MainWindow.Handle;
            this.Header.MouseLeftButtonDown += new MouseButtonEventHandler(OnMoveWindow);

            // If reading C.ProgramDefaultDirectory throws, the box shows the hint text instead and
            // the error is passed to G.log, so the window still opens.
            try
            {
                DefaultDirInput.Text = C.ProgramDefaultDirectory;
            }
            catch (Exception exception)
            {
                DefaultDirInput.Text = VideoCompressor.Utils.Language.Instance.DefaultDirHint;
                G.log("output folder was not found! "+exception);
            }
        }

        private void OnCloseWindow(object sender, MouseButtonEventArgs e)
        {
            Handle.Close();
        }

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only attempted while the window is in its normal state, is active and
            // the left button is still down; marking the event handled stops it from routing
            // further.
            try
            {
                if (Handle.WindowState == WindowState.Normal)
                {
                    if (Handle.IsActive && e.LeftButton == MouseButtonState.Pressed)
                    {
                        Handle.DragMove();
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as an InvalidOperationException whose message is
                // "DragMoveFail" followed by the original exception text.
                throw new InvalidOperationException("DragMoveFail" + ex);
            }
        }

        #endregion GUI default

        private void Update_Click(object sender, MouseButtonEventArgs e)
        {
            Cursor = Cursors.Wait;
            // The wait cursor stays up for as long as the update check runs on this thread.
            App.CheckForUpdates(false);
            Cursor = Cursors.Arrow;
        }

        private void Logs_Click(object sender, MouseButtonEventArgs e)
        {
            // The folder is %AppData%\Obrotia\<AppName>\; it is created if it does not exist, so
            // starting a process on it opens an existing folder in the shell.
            string folderpath = String.Format("{0}\\Obrotia\\{1}\\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),AbSettings.G.S.AppName);

            if (!Directory.Exists(folderpath))
            {
                Directory.CreateDirectory(folderpath);
            }
            Process.Start(folderpath);
        }

        #region Language


        private void languageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Cursor = Cursors.Wait;
            // The chosen item is stored as the current language, and the window title is then read
            // again from C.L so it reflects the change.
            G.Language = (AbFlexTrans.LanguageInfo)languageList.SelectedItem;
            Title = C.L.SettingsView_Title;
            Cursor = Cursors.Arrow;
        }
        #endregion

        #region Language_Missing
        private void Click_Language_Missing(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                string filepathtoTransEditor = System.IO.Path.Combine(AbSettings.G.GetAppDirectory(), "AbFlexTransEditor.exe");
                // The lang path is joined to "default.lang" by plain concatenation, so it must
                // already end with a directory separator; without that file the editor gets only
                // the argument "default".
                if (!File.Exists(AbSettings.G.GetLocalAppDataLangPath() + "default.lang"))
                {
                    Process.Start(filepathtoTransEditor, "default");
                }
                else
                {
                    // Otherwise the editor receives the file path, the application name and
                    // showinstructions=true as quoted key=value arguments.
                    string arg = String.Format("filepath=\"{0}default.lang\" appName=\"{1}\" showinstructions=true", G.GetLocalAppDataLangPath(), AbSettings.G.S.AppName);
                    Process.Start(filepathtoTransEditor, arg);
                }
            }
            catch (Exception a)
            {
                G.log("Abflextranseditor does not start! " + a);
            }
            // The arrow cursor is restored after the try block, so it comes back even when the
            // editor fails to start.
            Cursor = Cursors.Arrow;
        }
        #endregion
        #endregion GUI Mechanism

        private void ChangeCursor(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        /// <summary>
        /// Only a hand cursor is reset, so a wait cursor set by another handler is left in place.
        /// </summary>
        private void ChangeCursorBack(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.Cursor == System.Windows.Input.Cursors.Hand)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void SetOutputFolder(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult result = folderDialog.ShowDialog();
            // Cancelling the dialog changes nothing; on OK the path is written to the settings
            // entry, the in-memory value and the text box, in that order.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    AbSettings.G.Sk.SetEntry("ProgramDefaultDirectory", folderDialog.SelectedPath);
                    C.ProgramDefaultDirectory = folderDialog.SelectedPath;
                    DefaultDirInput.Text = folderDialog.SelectedPath;
                }
                catch (Exception exception)
                {
                    G.log("could not set manually output folder! " + exception);
                    // If storing the folder fails, the user is told to restart, and whichever
                    // button closes the message box, the application shuts down.
                    MessageBoxResult re = MessageBox.Show(VideoCompressor.Utils.Language.Instance.RebootApplication, "Error!");
                    if (MessageBoxResult.OK == re)
                        Application.Current.Shutdown();
                    else
                        Application.Current.Shutdown();
                }
            }
        }
    }
}
