/*
 * Backs one video panel: it holds the file's name, path and thumbnail path, and reads metadata by
 * running ffmpeg.exe from the executable's directory and parsing the text it writes to standard
 * error into a string dictionary. Display properties such as Size, AdjustedSize, OutputSize and
 * VideoDuration are recomputed from the file or from ffmpeg on each get, while VideoTitle and
 * Thumbnail are computed once and cached; Thumbnail may launch ffmpeg to grab a frame and waits
 * until it ends. The commands play the file in a VideoPlayer window or offer an AVI conversion,
 * remove the panel while stopping any running compression, highlight the selected panel among
 * C.AddedVideoViews, and cancel a compression by killing Compressor.Ffmpeg.
 */
namespace VideoCompressor.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Controls;
    using Controls.Forms;
    using AbSettings;
    using System.Text.RegularExpressions;
    using Utils;

    public class VideopanelViewmodel : ViewModelBase
    {
        public VideopanelViewmodel()
        {
        }

        /// <summary>
        /// If GetVideoMetadata throws, e.g. for a missing file whose length cannot be read, the
        /// error is logged and VideoMetadata stays null while the three names are already set.
        /// </summary>
        public VideopanelViewmodel(string filename, string filepath, string thumbnailPath)
        {
            try
            {
                FileName = filename;
                FilePath = filepath;
                ThumbnailPath = thumbnailPath;
                VideoMetadata = GetVideoMetadata(filepath);
            }
            catch (Exception e)
            {
                G.log("Creating videopanel viewmodel class unsuccessfull! " + e);
            }
        }

        #region Properties

        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string ThumbnailPath { get; set; }
        /// <summary>
        /// Filled once by the constructor; VideoDuration does not read it but runs GetVideoMetadata
        /// again.
        /// </summary>
        public Dictionary<string, string> VideoMetadata { get; set; }
        public double  EstimatedSize { get; set; }

        private bool _outputSizeSettable;
        public bool OutputSizeSettable
        {

            get
            {
                // The getter ignores the stored value and recomputes it from C.IsCompressing on
                // each read, so the setter serves only to raise the change notification.
                _outputSizeSettable = !C.IsCompressing;
                return _outputSizeSettable;
            }
            set
            {
                _outputSizeSettable = value;
                InvokePropertyChanged("OutputSizeSettable");
            }
        }

        private string _outputSize;
        public string OutputSize
        {
            get
            {
                // Always rebuilt from EstimatedSize, e.g. 12.5 gives "12.5 MB"; a value passed to
                // the setter is overwritten on the next read.
                _outputSize = string.Format("{0} {1}", EstimatedSize, "MB");
                return _outputSize;
            }
            set
            {
                _outputSize = value;
                InvokePropertyChanged("OutputSize");
            }
        }

        private string _size;
        public string Size
        {
            get
            {
                // Re-read from disk on each get; if the file is missing, the last computed text,
                // or null before any, is returned.
                if (File.Exists(FilePath))
                {
                    FileInfo fileInfo = new FileInfo(FilePath);
                    // E.g. a length of 5,242,880 bytes gives 5 MB, shown as "5.00 MB".
                    _size = string.Format("{0} {1}",ConvertBytesToMegabytes(fileInfo.Length).ToString("0.00"), "MB");
                }
                return _size;
            }

            set
            {
                _size = value;
                InvokePropertyChanged("Size");
            }
        }

        private string _adjustedSize;
        public string AdjustedSize
        {
            get
            {
                if (File.Exists(FilePath))
                {
                    FileInfo fileInfo = new FileInfo(FilePath);
                    double megabytes = ConvertBytesToMegabytes(fileInfo.Length);
                    // Subtracts 15 percent: 20 MB gives 20 - 300/100 = 17, shown as "17.00 MB".
                    double minusPercent = Math.Round(megabytes - (megabytes * 15) / 100,2);
                    _adjustedSize = string.Format("{0} {1}", minusPercent.ToString("0.00"), "MB");

                }
                return _adjustedSize;
            }

            set
            {
                _adjustedSize = value;
                InvokePropertyChanged("AdjustedSize");
            }
        }

        private string _videoTitle;
        public string VideoTitle
        {
             get
            {
                // Computed once from FileName and cached; FileInfo.Name keeps only the last path
                // segment, e.g. C:\Videos\clip.mp4 gives clip.mp4.
                if (_videoTitle == null)
                {
                    FileInfo fileInfo = new FileInfo(FileName);
                    _videoTitle = fileInfo.Name;
                    
                }
                return _videoTitle;
            }

            set
            {
                _videoTitle = value;
                InvokePropertyChanged("VideoTitle");
            }
        }

        private List<string> _targetResolutions;

        public List<string> TargetResolutions
        {
            get
            {
                // A fresh list is built on every get, so anything assigned through the setter is
                // replaced on the next read.
                _targetResolutions = GetTargetResolutions();
                return _targetResolutions;
            }
            set
            {
                _targetResolutions = value;
                InvokePropertyChanged("TargetResolutions");
            }
        }

        /// <summary>
        /// One popup per view model, shown only while the thumbnail ffmpeg run is in progress.
        /// </summary>
        private LoadAnimationPopup popup = new LoadAnimationPopup();
        private BitmapImage _thumbnail;

        public BitmapImage Thumbnail
        {
            get
            {
                // Runs only while the cache is null; because an empty BitmapImage is assigned
                // first, even a failed attempt leaves a non-null value and is not retried.
                if (_thumbnail == null)
                {
                    try
                    {
                        
                        _thumbnail = new BitmapImage();
                        
                        // An existing file at ThumbnailPath is reused directly, so ffmpeg runs
                        // only when no thumbnail has been written yet.
                        if (File.Exists(ThumbnailPath))
                        {
                            _thumbnail = new BitmapImage(new Uri(ThumbnailPath));
                        }
                        else if (!File.Exists(ThumbnailPath))
                        {
                            Process process = new Process();
                            // Asks ffmpeg for one frame taken 5 seconds into the video, scaled to
                            // 170x110 and written as an image to ThumbnailPath.
                            process.StartInfo.Arguments = " -i \"" + FilePath + "\" -ss 00:00:05 -vframes 1 -f image2  -s 170x110 \"" +
                                                                  ThumbnailPath;
                            string currentExecutableDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                            process.StartInfo.WorkingDirectory = currentExecutableDirectory;
                            process.StartInfo.FileName = "ffmpeg.exe";
                            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            process.Start();
                            // PriorityClass can only be set once the process is running, hence
                            // after Start.
                            process.PriorityClass = ProcessPriorityClass.BelowNormal;
                            popup.Show();
                            // Blocks the getter until ffmpeg exits; the popup is shown for that
                            // span and closed afterwards.
                            process.WaitForExit();
                            popup.Close();
                            // ffmpeg fails with a nonzero exit code, and writes nothing for a clip
                            // shorter than 5 seconds.
                            if (process.ExitCode == 0 && File.Exists(ThumbnailPath))
                            {
                                _thumbnail = new BitmapImage(new Uri(ThumbnailPath));
                            }
                            else
                            {
                                // Falls back to a placeholder image bundled with the application,
                                // referenced by a relative pack URI.
                                _thumbnail = new BitmapImage(new Uri(@"/VideoCompressor;component/Images/Icons/no-thumbnail.png", UriKind.Relative));
                                
                            }
                            process.Close();
                        }
                    }
                    catch (FileNotFoundException e)
                    {
                        // Only FileNotFoundException is caught here; other exceptions propagate to
                        // whoever reads the property.
                        G.log("Thumbnail does not be created!" + e);
                    }
                }
                return _thumbnail;
            }

            set
            {
                _thumbnail = value;
                InvokePropertyChanged("Thumbnail");
            }
        }

        private string _videoDuration;

        public string VideoDuration
        {
            get
            {
                // Runs ffmpeg and re-parses the whole output on every read; the result is the
                // eight-character HH:MM:SS text, or "00:00:00" when ffmpeg printed no duration.
                _videoDuration = GetVideoMetadata(FilePath)["Duration"];
                
                return _videoDuration;
            }
            set
            {
                _videoDuration = value;
                InvokePropertyChanged("VideoDuration");
            }
        }
        #endregion

        #region Commands

        private ICommand _playVideoCommand;
        public ICommand PlayVideoCommand
        {
            get
            {
                if (_playVideoCommand == null)
                {
                    _playVideoCommand = new RelayCommand(param => this.PlayVideo(param), param => CanPlayVideo(param)); 

                }
                return _playVideoCommand;
            }
        }

        private bool CanPlayVideo(object o)
        {
            // Playing is offered only while no compression is running.
            return !C.IsCompressing;
        }
        /// <summary>
        /// Play video in the video player
        /// </summary>
        public void PlayVideo(object o)
        {
            string extension = System.IO.Path.GetExtension(FilePath);
            // The extension test is case-sensitive: "clip.mp4" that exists opens the player
            // directly, while "clip.MP4" or "clip.mkv" goes to the conversion prompt.
            if ((!String.IsNullOrEmpty(extension) && File.Exists(FilePath)) && (extension.Equals(".avi") || extension.Equals(".mp4")))
            {
                VideoPlayerViewModel videoPlayerVM = new VideoPlayerViewModel(FilePath);
                // A new VideoPlayer window gets its own VideoPlayerViewModel as DataContext; its
                // Play button is disabled and playback started straight after Show.
                VideoPlayer player = new VideoPlayer() {DataContext = videoPlayerVM};
                player.Show();
                player.Play.IsEnabled = false;
                player.Player.Play();
            }
            else if (String.IsNullOrEmpty(ExistingPath(FileName)) || (!extension.Equals(".avi") || !extension.Equals(".mp4")))
            {
                // On OK the file is handed to Compressor.ConvertToAvi through ConvertToAviAndPlay;
                // Cancel does nothing further.
                MessageBoxResult isOk = MessageBox.Show(Language.Instance.NotSupportedFile, Language.Instance.NotSupportedFileHint, MessageBoxButton.OKCancel);
                if (isOk == MessageBoxResult.OK)
                {
                    ConvertToAviAndPlay(FilePath, FileName);
                }
            }
            G.log(FilePath + " was played successfully on the video player at: " + DateTime.Now);
        }

        /// <summary>
        /// Searches C.ProgramDefaultDirectory and all subfolders for .avi files whose full path
        /// contains the name without extension; when several match, the last one in the returned
        /// array wins, e.g. for clip.mp4 both clip.avi and clip2.avi match. Returns null when none
        /// match.
        /// </summary>
        private string ExistingPath(string filename)
        {
            string path = null;
            try
            {
                string[] files = Directory.GetFiles(C.ProgramDefaultDirectory, @"*.avi", SearchOption.AllDirectories);
                foreach (string file in files)
                {
                    if (file.Contains(Path.GetFileNameWithoutExtension(filename)))
                    {
                        path = file;
                    }
                }
            }
            catch (FileNotFoundException e)
            {
                G.log("Path not found!" + e);
            }
            return path;
        }

        private ICommand _removeVideoPanelCommand;
        public ICommand RemoveVideoPanelCommand
        {
            get
            {
                if (_removeVideoPanelCommand == null)
                {
                    _removeVideoPanelCommand = new RelayCommand(param => this.RemovePanel(param), 
                        param => CanRemovePanel(param));
                }
                return _removeVideoPanelCommand;
            }
        }
        /// <summary>
        /// Remove video Panel
        /// </summary>
        public void RemovePanel (object o)
        {
            // The panel arrives as the command parameter; CanRemovePanel allows the command only
            // for a non-null VideoPanel.
            VideoPanel panel = o as VideoPanel;
            MainView.VideoPanelCont.Children.Remove(panel);
            // With a panel removed, the Add button and its text are shown again and Compress is
            // hidden.
            MainView.AddButton.Visibility = Visibility.Visible;
            MainView.AddButtonText.Visibility = Visibility.Visible;
            MainView.CompressButton.Visibility = Visibility.Hidden;

            string title = panel.Title.Text;

            // The title is the key into C.AddedVideos; the view is removed from C.AddedVideoViews
            // only when the title was found.
            if (C.AddedVideos.Contains(title))
            {
                C.AddedVideos.Remove(title);
                C.AddedVideoViews.Remove(panel);
            }

            C.ActivVideoPanel = null;

            if (C.IsCompressing)
            {
                // Cleared before the worker and ffmpeg are stopped, so CanExecute checks on
                // C.IsCompressing read false from here on.
                C.IsCompressing = false;
            }

            try
            {
                if (Compressor.Bgw != null && Compressor.Bgw.IsBusy)
                {
                    // CancelAsync only requests cancellation from the BackgroundWorker; killing
                    // Compressor.Ffmpeg below ends the external process directly.
                    Compressor.Bgw.CancelAsync();
                    GC.Collect();
                }

                // HasExited is checked first so an already ended process is not killed; any
                // exception from either step is logged.
                if (Compressor.Ffmpeg != null && !Compressor.Ffmpeg.HasExited)
                {
                    Compressor.Ffmpeg.Kill();
                }

            }
            catch (Exception e)
            {
                G.log("could not close ffmpeg process " + e);
            }
        }

        private bool CanRemovePanel (object o)
        {
            VideoPanel panel = o as VideoPanel;
            return panel != null;
        }

        private ICommand _checkVideoPanelCommand;
        public ICommand CheckVideoPanelCommand
        {
            get
            {
                if (_checkVideoPanelCommand == null)
                {
                    _checkVideoPanelCommand = new RelayCommand(param => this.CheckPanel(param),
                        param => CanCheckPanel(param));
                }
                return _checkVideoPanelCommand;
            }
        }

        private bool CanCheckPanel (object o)
        {
            VideoPanel panel = o as VideoPanel;
            // Selection is blocked while the panel's progress view is visible.
            return panel == null || panel.ProgressView.Visibility != Visibility.Visible;
        }
        /// <summary>
        /// Highlight the selected panel and gray out the other panels
        /// </summary>
        public void CheckPanel (object o)
        {
            VideoPanel panel = o as VideoPanel;

            // With a single panel only its own background is set; with several, every other panel
            // turns gray first and the chosen one gets the highlight color, so only one panel
            // stands out.
            if (C.AddedVideoViews.Count == 1)
            {
                panel.VideoElementGrid.Background =
                    new BrushConverter().ConvertFromString("#558e9a") as SolidColorBrush;
            }
            else if (C.AddedVideoViews.Count > 1)
            {
                foreach (VideoPanel videoPanel in C.AddedVideoViews)
                {
                    if (!videoPanel.Equals(panel))
                    {
                        videoPanel.VideoElementGrid.Background = Brushes.Gray;
                    }
                }
                panel.VideoElementGrid.Background = new BrushConverter().ConvertFromString("#558e9a") as SolidColorBrush;
            }
            // Recorded as C.ActivVideoPanel, which RemovePanel resets to null.
            C.ActivVideoPanel = panel;
        }

        private ICommand _cancelCompressionCommand;
        public ICommand CancelCompressionCommand
        {
            get
            {
                if (_cancelCompressionCommand == null)
                {
                    _cancelCompressionCommand = new RelayCommand(param => this.CancelCompression(param), 
                        param => CanCancel(param));
                }
                return _cancelCompressionCommand;
            }
        }

        private bool CanCancel(object o)
        {
            // Cancelling is offered only while C.IsCompressing is true.
            return C.IsCompressing;
        }
        /// <summary>
        /// Cancel the compress Process
        /// </summary>
        public void CancelCompression (object o)
        {
            // Nothing happens unless Compressor.Bgw is still busy.
            if (Compressor.Bgw.IsBusy)
            {
                // ffmpeg may have ended while the worker is still finishing.
                try
                {
                    Compressor.Ffmpeg.Kill();
                }
                catch (InvalidOperationException e)
                {
                    G.log("could not close ffmpeg process " + e);
                }
                GC.Collect();
                if (IsVisible(VideoPanel.ProgressViewBar))
                {
                    VideoPanel.ProgressViewBar.Visibility = Visibility.Hidden;
                }
                if (IsVisible(VideoPanel.CancelCompressionButton))
                {
                    VideoPanel.CancelCompressionButton.Visibility = Visibility.Hidden;
                }
            }
        }

        private bool IsVisible(UIElement element)
        {
            return element.Visibility == Visibility.Visible;
        }

        private static double ConvertBytesToMegabytes(long bytes)
        {
            // The branch is chosen by digit count, but all three compute bytes / 1024 / 1024 in
            // float, e.g. 1,572,864 bytes (7 digits) gives 1.5; a length of 13 or more digits
            // matches no branch and returns 0.
            int numericbytes = bytes.ToString().Length;
            double megabytes = 0;

            if (numericbytes <= 6)
            {
                megabytes = (bytes / 1024f) / 1024f;
            }
            else if (numericbytes > 6 && numericbytes <= 9)
            {
                megabytes = (bytes / 1024f) / 1024f;
            }
            else if (numericbytes > 9 && numericbytes <= 12)
            {
                megabytes = (bytes / 1024f) / 1024f;
            }
            return megabytes;
        }

        #endregion // Commands
     
        /// <summary>
        /// Get a Dictionary of the video metadata.
        /// </summary>
        public Dictionary<string, string> GetVideoMetadata(string path)
        {
            // Returns a dictionary that may be partly filled: keys are added in order
            // (CompressionDegree, FileName, FilePath, Duration, VideoBitrate, VideoCodec,
            // VideoSize, FrameRate, AudioCodec, SampleRate, AudioBitrate), and a failure midway is
            // logged and leaves the later keys absent. A zero-length file shows a message box and
            // returns an empty dictionary; a missing file makes Length throw out of the method.
            Process process = new Process();
            Dictionary<string, string> metaData = new Dictionary<string, string>();
            string duration = null;
            string videoBitrate = null;
            string videoCodec = null;
            string audioCodec = null;
            string samplerate = null;
            string audiobitrate = null;
            string videoSize = null;
            string framerate = null;

            FileInfo fileInfo = new FileInfo(path);

            if (fileInfo.Length != 0)
            {
                try
                {
                    // A fixed "25", not read from ffmpeg.
                    metaData["CompressionDegree"] = "25";

                    #region FFMpegMetaData
                    try
                    {
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.ErrorDialog = false;
                        process.StartInfo.RedirectStandardError = true;
                        process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        string currentExecutableDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                        process.StartInfo.WorkingDirectory = currentExecutableDirectory;
                        process.StartInfo.FileName = "ffmpeg.exe";
                        // With only an input and no output, ffmpeg prints the stream information
                        // to standard error, which is redirected and read whole.
                        process.StartInfo.Arguments = string.Format("-i \"{0}\"", path);
                        process.Start();
                        process.PriorityClass = ProcessPriorityClass.BelowNormal;
                        StreamReader streamReader = process.StandardError;
                        // ReadToEnd returns only after ffmpeg closes its error stream, so the full
                        // text is in hand before Close.
                        string metadata = streamReader.ReadToEnd();
                        process.Close();
                        //Add basic metadata
                        metaData["FileName"] = FileName;
                        metaData["FilePath"] = FilePath;

                        #region Duration
                        if (metadata.Contains("Duration:"))
                        {
                            int startIndex = metadata.IndexOf("Duration: ", StringComparison.Ordinal);
                            if (startIndex > -1)
                            {
                                // Takes the eight characters after "Duration: ", e.g. "Duration:
                                // 00:03:07.52, start: 0.000000" yields "00:03:07", dropping the
                                // fraction.
                                duration = metadata.Substring(startIndex + "Duration: ".Length, "00:00:00".Length);

                            }
                        } else
                        {
                            duration = "00:00:00";
                        }
                        metaData["Duration"] = duration;
                        #endregion

                        #region VideoBitrate
                        if (metadata.Contains("bitrate:"))
                        {
                            int startIndex1 = metadata.IndexOf("bitrate: ", StringComparison.Ordinal);
                            if (startIndex1 > -1)
                            {
                                // Seventeen characters after the first "bitrate: " are taken, e.g.
                                // "1205 kb/s" plus the start of the next line; splitting at the
                                // first k and trimming gives "1205". If fewer than 17 characters
                                // remain, Substring throws and the outer catch logs it.
                                string bitrateText =
                                    metadata.Substring(startIndex1 + "bitrate: ".Length, "00000000000000000".Length);
                                if (bitrateText.Contains("kb/s"))
                                {
                                    videoBitrate = TrimString(bitrateText.Split('k')[0]);
                                } else
                                {
                                    videoBitrate = " ";
                                }
                            }
                            
                        } else
                        {
                            videoBitrate = " ";
                        }
                        metaData["VideoBitrate"] = videoBitrate;
                        #endregion

                        #region VideoCodec
                        if (metadata.Contains("Video"))
                        {
                            int startIndex2 = metadata.IndexOf("Video: ", StringComparison.Ordinal);
                            if (startIndex2 > -1)
                            {
                                // Twelve characters after "Video: " are cut and split on
                                // whitespace, so "h264 (High), yuv420p" yields "h264".
                                string videoCodecs =
                                    metadata.Substring(startIndex2 + "Video: ".Length, "000000000000".Length).Split()[0];
                                videoCodec = TrimString(videoCodecs);
                                // The text from "Video: " to the end of the output is split on
                                // commas; the first segment holding an x whose two sides contain
                                // no letters is taken as the frame size, e.g. " 1918x1080 [SAR 1:1
                                // DAR 16:9]" gives 1918 and 1080, corrected to "1920x1080".
                                string[] videoSizeBracket =
                                    metadata.Substring(metadata.IndexOf("Video: ", StringComparison.Ordinal))
                                        .Split(',');
                                foreach (string result in videoSizeBracket)
                                {
                                    if (result.Contains("x"))
                                    {
                                        string width = result.Split('x')[0];
                                        string height = result.Split('x')[1].Split()[0];
                                        if (!(Regex.IsMatch(width,@"[a-zA-Z]")) && !(Regex.IsMatch(height, @"[a-zA-Z]")))
                                        {
                                            videoSize = CorrectSize(width, height);
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // A segment without x sets the size to a space, so if no
                                        // usable size is found the value stays " "; a segment with
                                        // x but letters on either side leaves it unchanged.
                                        videoSize = " ";
                                    }
                                }

                                string[] details =
                                    metadata.Substring(metadata.IndexOf("Video: ", StringComparison.Ordinal))
                                        .Split(',');
                                foreach (string detail in details)
                                {
                                    if (detail.Contains("fps"))
                                    {
                                        // The first segment holding fps or tbr decides: text
                                        // before the first f, or before the first t, e.g. " 29.97
                                        // fps" gives " 29.97 " with its spaces kept.
                                        framerate = detail.Split('f')[0];
                                        break;
                                    }
                                    else if (detail.Contains("tbr"))
                                    {
                                        framerate = detail.Split('t')[0];
                                        break;
                                    }

                                }
                            }
                        }
                        else
                        {
                            // Without any Video text the three values are empty strings; if
                            // "Video" appears but not "Video: ", they stay null.
                            videoCodec = "";
                            videoSize = "";
                            framerate = "";
                        }
                        metaData["VideoCodec"] = videoCodec;
                        metaData["VideoSize"] = videoSize;
                        metaData["FrameRate"] = framerate;
                        #endregion

                        #region AudioCodec

                        if (metadata.Contains("Audio"))
                        {
                            int startIndex3 = metadata.IndexOf("Audio: ", StringComparison.Ordinal);
                            if (startIndex3 > -1)
                            {
                                // Fifteen characters after "Audio: " are cut at the first line
                                // break and at whitespace, e.g. "aac (LC) (mp4a " yields "aac".
                                string audioCodecString =
                                    metadata.Substring(startIndex3 + "Audio: ".Length, "000000000000000".Length)
                                        .Split(Environment.NewLine.ToCharArray())[0].Split()[0];
                                audioCodec = TrimString(audioCodecString);

                                string[] sampleRateBrackets =
                                    metadata.Substring(metadata.IndexOf("Audio: ", StringComparison.Ordinal))
                                        .Split(',');
                                foreach (string result in sampleRateBrackets)
                                {
                                    if (result.Contains(" Hz"))
                                    {
                                        // The first comma segment with " Hz" gives the sample
                                        // rate, e.g. " 44100 Hz" trimmed to "44100"; until one is
                                        // found each segment sets a space.
                                        samplerate = TrimString(result.Split('H')[0]);
                                        break;
                                    }
                                    else
                                    {
                                        samplerate = " ";
                                    }

                                }

                                foreach (string result in sampleRateBrackets)
                                {
                                    // Audio bitrate comes from the first segment with kb/s after
                                    // "Audio: ", e.g. " 128 kb/s" gives "128".
                                    if (result.Contains("kb/s"))
                                    {
                                        audiobitrate = TrimString(result.Split('k')[0]);

                                        break;
                                    }
                                    else
                                    {
                                        audiobitrate = " ";
                                    }
                                }

                            }
                        }

                        else
                        {
                            audioCodec = "";
                            samplerate = "";
                            audiobitrate = "";
                        }

                        metaData["AudioCodec"] = audioCodec;
                        metaData["SampleRate"] = samplerate;
                        metaData["AudioBitrate"] = audiobitrate;
                        #endregion
                    }
                    catch (ArgumentNullException e)
                    {
                        G.log("one or more Video metadata could not be retrieved! Please check this video manually on ffmpeg: " + FilePath + e.Message);
                    }


                    #endregion

                
                } 
                catch (Exception e)
                {
                    G.log("Getting metadata from video file unsuccessfull! " + e);
                }
            } else if (fileInfo.Length == 0)
            {
                MessageBox.Show(Language.Instance.FilelengthIsNull, Language.Instance.FilelengthIsNullHint);
            }
            return metaData;

        }

        /// <summary>
        /// Convert a video into avi format and can play it than.
        /// </summary>
        private void ConvertToAviAndPlay(string videoPath, string videoName)
        {
            // Delegates entirely to ConvertToAvi on a fresh Compressor instance.
            Compressor compressor = new Compressor();
            compressor.ConvertToAvi(videoPath, videoName);
        }

        private string TrimString(string inputStr)
        {
            // Strips the listed punctuation and spaces from both ends only, so "-(aac)," becomes
            // "aac" and " 44100 " becomes "44100".
            string trimmedString = inputStr.TrimEnd(new[] { ' ', ',', '[', ']', '(', ')', '{', '}', '&', '$', '/', ';', '!', '*', '+', '-', '_' });
            trimmedString = trimmedString.TrimStart(new[] { ' ', ',', '[', ']', '(', ')', '{', '}', '&', '$', '/', ';', '!', '*', '+', '-', '_' });
            return trimmedString;
        }

        private string CorrectSize (string width, string height)
        {
            // Each side is rounded up to the next multiple of 4, e.g. 854x480 becomes 856x480;
            // Convert.ToInt32 throws on text that is not a whole number, which the caller's catch
            // then logs.
            int convertedWidth = Convert.ToInt32(width);
            int convertedHeight = Convert.ToInt32(height);
            if (convertedWidth % 4 != 0)
            {
                convertedWidth = (int) Math.Ceiling((double) convertedWidth / 4) * 4;
            }
            if (convertedHeight % 4 != 0)
            {
                convertedHeight = (int) Math.Ceiling((double) convertedHeight / 4) * 4;
            }
            return string.Format("{0}{1}{2}", convertedWidth, "x", convertedHeight);
        }

        #region Defining custom Resolutions

        private List<string> GetTargetResolutions()
        {
            // Eleven fixed entries, "Original" first, then width x height strings.
            return new List<string>() {"Original", "1024x768", "1600x900", "1920x1080", "2560x1600", "1280x800", "640x940", "1230x720", "800x480", "720x576", "320x240" };
        }

        #endregion //Defining custom Resolutions
    }

}
