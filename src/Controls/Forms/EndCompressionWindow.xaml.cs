/*
 * Shows the result of a finished compression by displaying the compressed file's size in megabytes
 * when the window loads, and lets the user reveal that file in Explorer or close the window. The
 * constructor stores the output path and view model, records the instance in the static Handle,
 * and hooks the header for dragging. The handlers then act through Handle, so they affect the most
 * recently constructed window.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VideoCompressor.Utils;
using VideoCompressor.ViewModel;
using System.Diagnostics;

namespace VideoCompressor.Controls.Forms
{
    /// <summary>
    /// End compression Window
    /// </summary>
    public partial class EndCompressionWindow : Window
    {
        #region Public Fields

        /// <summary>
        /// Overwritten by each constructor call, so the handlers below close or drag whichever
        /// window set it last.
        /// </summary>
        public static EndCompressionWindow Handle;
        public string PathToPlay { get; set; }
        public VideopanelViewmodel ViewModel { get; set; }
        #endregion

        #region Constructors

        public EndCompressionWindow(string pathToPlay, VideopanelViewmodel vm)
        {
            InitializeComponent();
            this.PathToPlay = pathToPlay;
            this.ViewModel = vm;
            Handle = this;
            Header.MouseLeftButtonDown += OnMoveWindow;

            // Makes this dialog owned by the main window, so it stays above it and closes with it.
            this.Owner = MainWindow.Handle;
        }

        #endregion

        #region Move Window

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Dragging is skipped when the window is maximized, minimized or inactive, and
                // DragMove also needs the left button to be down.
                if (Handle.WindowState == WindowState.Normal && Handle.IsActive)
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        Handle.DragMove();
                        e.Handled = true;
                    }
                }
            }
            catch (Exception e1)
            {
                // The original exception's text is appended to the message rather than kept as
                // InnerException.
                throw new InvalidOperationException("DragMoveFail" + e1);
            }
        }

        #endregion

        #region Show File

        private void OnShowFile_Click(object sender, RoutedEventArgs e)
        {
            var compressedFile = new FileInfo(PathToPlay);

            // An empty output file is treated as missing, so Explorer opens only when the file has
            // content.
            if (compressedFile.Exists && compressedFile.Length != 0)
            {
                // Quotes are removed from the path before it is wrapped in quotes, so the /select
                // argument stays one token.
                Process.Start("explorer.exe", "/select,\"" + compressedFile.FullName.Replace("\"", string.Empty) + "\"");
                Handle.Close();
            }
            else
            {
                MessageBox.Show(VideoCompressor.Utils.Language.Instance.CompressedfileNotfound, VideoCompressor.Utils.Language.Instance.CompressedfileNotfoundHint);
            }
        }

        #endregion

        #region Main Events

        private void NotificationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // CompressionDegree is a percentage, so "100" gives 1, which the check below lowers to
            // 0.9.
            var degree = Convert.ToDouble(ViewModel.VideoMetadata["CompressionDegree"]) / 100;

            if (degree >= 1)
            {
                degree = 0.9;
            }

            string path = ViewModel.VideoMetadata["FilePath"];
            var originalFile = new FileInfo(path);
            var compressedFile = new FileInfo(PathToPlay);

            // Two decimals, e.g. 1,572,864 bytes shows as 1.5. FileInfo.Length throws
            // FileNotFoundException if the file does not exist, so a compressed file that is gone
            // by now shows 0; OnShowFile_Click then says so.
            var sizeBefore = Math.Round(ConvertBytesToMegabytes(originalFile.Length), 2);
            var sizeAfter = compressedFile.Exists ? Math.Round(ConvertBytesToMegabytes(compressedFile.Length), 2) : 0;

            CompressedSize.Text = string.Format("{0} {1}", sizeAfter, "MB");
        }

        private double ConvertBytesToMegabytes(long bytes)
        {
            var length = bytes.ToString().Length;
            double num = 0;

            // Every branch divides by 1024 twice in float, so 1,572,864 bytes gives 1.5, and a
            // byte count of more than 12 digits gives 0.
            if (length <= 6)
            {
                num = bytes / 1024f / 1024f;
            }
            else if (length > 6 && length <= 9)
            {
                num = bytes / 1024f / 1024f;
            }
            else if (length > 9 && length <= 12)
            {
                num = bytes / 1024f / 1024f;
            }
            return num;
        }

        private void OnClose(object sender, MouseButtonEventArgs e)
        {
            Handle.Close();
        }

        private void ChangeCursor(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ChangeCursorBack(object sender, MouseEventArgs e)
        {
            // Resets only a Hand cursor and leaves any other cursor unchanged.
            if (this.Cursor == Cursors.Hand)
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        #endregion
    }
}
