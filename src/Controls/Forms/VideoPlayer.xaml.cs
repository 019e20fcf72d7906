/*
 * Playback window around a MediaElement with play, pause, stop, backward and forward buttons. The
 * constructor copies its controls and itself into static fields, so other code can drive playback
 * without an instance reference; each new window replaces those references. When a clip ends, it
 * rewinds and leaves only Play enabled. If playback fails, the user is asked whether to convert
 * the file; Yes hands it to Compressor.ConvertToAvi and closes the window, No just closes it.
 * FadeOut is a static helper that animates any element's opacity to zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using VideoCompressor.Utils;
using System.IO;
using System.Windows.Media.Animation;
using AbSettings;

namespace VideoCompressor.Controls.Forms
{
    /// <summary>
    /// Interaction logic for VideoPlayer.xaml
    /// </summary>
    public partial class VideoPlayer : Window
    {
        /// <summary>
        /// These statics are null until a VideoPlayer has been constructed, and afterwards they
        /// point at the controls of the latest instance.
        /// </summary>
        public static MediaElement VideoElement;
        public static Button PlayBtn;
        public static Button PauseBtn;
        public static Button StopBtn;

        public static Button BackwardBtn;
        public static Button ForwardBtn;

        public static VideoPlayer Handle;
        public static Border BackgroundBorder;

        public VideoPlayer()
        {
            InitializeComponent();
            this.Header.MouseLeftButtonDown += new MouseButtonEventHandler(OnMoveWindow);
            VideoElement = Player;

            PlayBtn = Play;
            PauseBtn = Pause;
            StopBtn = Stop;
            BackwardBtn = Backward;
            ForwardBtn = Forward;
            BackgroundBorder = PlayerBorder;
            Handle = this;
            this.Owner = MainWindow.Handle;
        }

        private void OnMediaEnded(object sender, RoutedEventArgs e)
        {
            // Rewinding and pausing means the next Play starts from the beginning, and the button
            // states are reset so that only Play is usable.
            Player.Position = TimeSpan.Zero;
            Player.Pause();
            Pause.IsEnabled = false;
            Play.IsEnabled = true;
            Stop.IsEnabled = false;
            Backward.IsEnabled = false;
            Forward.IsEnabled = false;
        }

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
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
                throw new InvalidOperationException("DragMoveFail" + ex);
            }
        }

        private void OnCloseWindow(object sender, MouseButtonEventArgs e)
        {
            Handle.Close();
        }

        public static void FadeOut(UIElement targetControl)
        {
            // Opacity runs from 1.0 to 0.0 over 1.5 seconds; by default the storyboard holds its
            // final value, so the element stays invisible after the animation.
            DoubleAnimation animation = new DoubleAnimation(1.0, 0.0, new Duration(TimeSpan.FromSeconds(1.5)));
            Storyboard.SetTarget(animation, targetControl);
            Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));

            Storyboard stboard = new Storyboard();
            stboard.Children.Add(animation);
            stboard.Begin();
        }

        #region error handling
        private void OnMediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // The first string is the message text and the second the caption, and Yes/No decides
            // whether conversion is attempted.
            MessageBoxResult isYes = MessageBox.Show(VideoCompressor.Utils.Language.Instance.PlaymediaFailed, VideoCompressor.Utils.Language.Instance.PlaymediaFailedHint, MessageBoxButton.YesNo);

            if (isYes == MessageBoxResult.Yes)
            {
                // LocalPath requires the player source to be a file URI; the full path and the
                // bare file name with its extension are passed on to the converter.
                FileInfo fileInfo = new FileInfo(Player.Source.LocalPath);
                string nameWithExtension = fileInfo.Name;
                string path = fileInfo.FullName;
                try
                {
                    ConvertToAviAndPlay(path, nameWithExtension);
                    // The window closes only if conversion returns normally; if it throws, the
                    // path and extension are logged and the window stays open.
                    Close();
                }
                catch (Exception)
                {
                    G.log(path + " with extension: " + fileInfo.Extension + " could not be played!");
                }
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// videoPath is the full file path and videoName the file name with its extension, as taken
        /// from the FileInfo in OnMediaFailed.
        /// </summary>
        private void ConvertToAviAndPlay(string videoPath, string videoName)
        {
            Compressor compressor = new Compressor();
            compressor.ConvertToAvi(videoPath, videoName);
        }
        #endregion

        private void ChangeCursor(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ChangeCursorBack(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Only a hand cursor is reset, so any other cursor set meanwhile is kept.
            if (this.Cursor == System.Windows.Input.Cursors.Hand)
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }
    }
}
