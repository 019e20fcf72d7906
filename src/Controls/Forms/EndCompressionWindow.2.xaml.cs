using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using VideoCompressor.ViewModel;
using VideoCompressor.Utils;

namespace VideoCompressor.Controls.Forms
{
    /// <summary>
    /// The class is a popupwindow which is informing the user that the compression has been finished and where the compressed file has been moved to. 
    /// </summary>
    /// 
    public partial class EndCompressionWindow
    {
        /// <summary>
        /// The variable Handle is similar to the MainWindow and both exit at any time only once.
        /// This is to make sure not several instances of one object exist at a time.
        /// </summary>
        public static EndCompressionWindow Handle;
        
        public EndCompressionWindow(string pathToPlay,
                                    VideopanelViewmodel vm)
        {
            // Handle is set to the newest instance, and the handlers below act on Handle rather
            // than on this.
            InitializeComponent();
            PathToPlay = pathToPlay;
            ViewModel = vm;
            Handle = this;
            
            // The window has WindowStyle None, so it is moved by dragging the header.
            Header.MouseLeftButtonDown += OnMoveWindow;

            // Needed for WindowStartupLocation CenterOwner in the XAML.
            Owner = MainWindow.Handle;
        }


        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws unless the left button is down, so the press is checked first.
                if (Handle.WindowState == WindowState.Normal && Handle.IsActive)
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        Handle.DragMove();
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("DragMoveFail" + ex);
            }

        }

        /// <summary>
        /// The PathToPlay property is the string last displayed in the MainWindow before this window was opened.
        /// It contains the information where to play the video to check compression.
        /// </summary>
        public string PathToPlay
        {
            get;
            set;
        }

        /// <summary>
        /// The ViewModel with the video parameters is just in to give a hit, if there is a video posible
        /// </summary>
        public VideopanelViewmodel ViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// In this method the explorer is triggered via the Process class. It serves to show the user, where the compressed file has landed.
        /// </summary>
        private void OnShowFile_Click(object sender, RoutedEventArgs e)
        {
            FileInfo outputFileInfo = new FileInfo(PathToPlay);

            if (outputFileInfo.Exists && outputFileInfo.Length != 0)
            {
                // explorer /select opens the folder with the file highlighted. The window closes
                // only when the file exists and is not empty.
                System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + PathToPlay + "\"");
                Handle.Close();
            }
            else
            {
                MessageBox.Show(Language.Instance.CompressedfileNotfound, Language.Instance.CompressedfileNotfoundHint);
            }
            
        }

        /// <summary>
        /// This method is called when this window is loaded. It has to set the "after compression values" directly to a given sad control.
        /// </summary>
        private void NotificationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            

            // Capped at 0.9 as in Compressor.ReduceParameter, so degree 100 is read as a 90%
            // reduction.
            double targetPercentage = System.Convert.ToDouble(ViewModel.VideoMetadata["CompressionDegree"])/100;
            if (targetPercentage >= 1)
                targetPercentage = 0.9;
            // Get All filepaths
            string pathOrigin = ViewModel.VideoMetadata["FilePath"];
            FileInfo originFile = new FileInfo(pathOrigin);
            FileInfo compressFile = new FileInfo(PathToPlay);

            double fileSizeOri = Math.Round(ConvertBytesToMegabytes(originFile.Length), 2);
            // The output may be gone by now; OnShowFile_Click then says so.
            double fileSizeCom = compressFile.Exists ? Math.Round(ConvertBytesToMegabytes(compressFile.Length), 2) : 0;

            CompressedSize.Text = string.Format("{0} {1}", fileSizeCom, "MB");

            // Example: 100 MB at degree 50 gives an expected 50 MB; a 40 MB result then gives (0.8
            // - 1) * 100 = -20.
            var exacetlySize = Math.Round(fileSizeOri - (Math.Round(fileSizeOri * targetPercentage, 2)), 2);

            var savedPercentage = Math.Round(((Math.Round((fileSizeCom / exacetlySize), 2)) - 1) * 100, 1);
        }

        /// <summary>
        /// In this place the filesize is converted from Byte into Megabyte and brauchbare form.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private double ConvertBytesToMegabytes(long bytes)
        {
            // Every branch divides by 1024 twice, e.g. 5,242,880 bytes gives 5.0. A length of 13
            // digits or more, i.e. 10^12 bytes and up, returns 0.
            int lenght = bytes.ToString().Length;
            double finalValue = 0;

            if(lenght <= 6)
            {
                finalValue = ((bytes / 1024f) / 1024f);
            }
            else if(lenght > 6 && lenght <= 9)
            {
                finalValue = ((bytes / 1024f) / 1024f);
            }
            else if (lenght > 9 && lenght <= 12)
            {
                finalValue = ((bytes / 1024f) / 1024f);
            }

            return finalValue;

        }

        private void OnClose(object sender, MouseButtonEventArgs e)
        {
            Handle.Close();
        }

        private void ChangeCursor(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void ChangeCursorBack(object sender, MouseEventArgs e)
        {
            if (Cursor == Cursors.Hand)
            {
                Cursor = Cursors.Arrow;
            }
        }

    }
}
