namespace VideoCompressor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows;
    using Controls;
    using Controls.Forms;
    using Utils;
    using ViewModel;
    using MessageBox = System.Windows.MessageBox;

    /// <summary>
    /// This class , cares about the compression of videofiles. <see cref="CompressVideoFile"/> compresses the selected video in 
    /// <see cref="VideoPanel.VideoMetadata"/>. An instance of this class is held in <see cref="ViewModel"/>
    /// </summary>
    class Compressor
    {
        #region Fields
        /// <summary>
        /// Background worker for violent processing
        /// </summary>
        public static BackgroundWorker Bgw;
        public static Process Ffmpeg;
        private string _duration;
        private float _videoLength;
        private float _reachedTime;
        private int _exitCode;
        private string _pathToPlay;
        private List<string> ErrorOutput;
        /// <summary>
        /// Captured when the Compressor is constructed, not when compression starts.
        /// </summary>
        private VideoPanel activVideoPanel = C.ActivVideoPanel;
        #endregion

        #region CTOR
        /// <summary>
        /// Parameterless CTOR
        /// </summary>
        public Compressor()
        {
        }

        /// <summary>
        /// CTOR has to get the needed properties in order to compress the selected video.
        /// </summary>
        /// <param name="videoMetadata"></param>
        /// <param name="compressionDegree"></param>
        /// <param name="vm"></param>
        public Compressor(Dictionary<string, string> videoMetadata, double compressionDegree, VideopanelViewmodel vm)
        {
            VideoMetadata = videoMetadata;
            CompressionDegree = compressionDegree;
            ViewModel = vm;
        }
        #endregion

        #region Properties
        public Dictionary<string, string> VideoMetadata { get; set; }
        public double CompressionDegree { get; set; }
        public VideopanelViewmodel ViewModel { get; set; }
        public string ResolutionToApply { get; set; }
        public string VideoCodecToApply { get; set; }
        public string AudioCodecToApply { get; set; }
        public string VBitrateToApply { get; set; }
        public string ABitrateToApply { get; set; }
        public string SampleRateToApply { get; set; }
        public string FrameRateToApply { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// This method calculates an adumbrative estimation of the size of the videofile after compressing it, in order to 
        /// give the user an impression about the possible cut.
        /// </summary>
        /// <returns></returns>
        public string EstimateOutputSize()
        {
            string outputSize = null;
            double valueCompressionDegree;
            // The double must print as a whole number. Only 0, 25, 50, 75 and 100 produce a
            // result; any other whole value returns null, and a fractional one such as 12.5 makes
            // int.Parse throw.
            int compressionDegree = int.Parse(CompressionDegree.ToString(CultureInfo.InvariantCulture));
            // Size is expected as a number followed by "MB"; the text before the first 'M' is
            // parsed with the current culture.
            double sizeInMb = Convert.ToDouble(ViewModel.Size.Split('M')[0]);
            VideoMetadata["CompressionDegree"] = CompressionDegree.ToString(CultureInfo.InvariantCulture);
            switch (compressionDegree)
            {
                case 0:
                    valueCompressionDegree = Math.Round(sizeInMb - (sizeInMb * 5 / 100), 2);
                    outputSize = string.Format("{0} {1}", valueCompressionDegree, "MB");
                    break;
                case 25:
                    valueCompressionDegree = Math.Round(sizeInMb - (sizeInMb * 15 / 100), 2);
                    outputSize = string.Format("{0} {1}", valueCompressionDegree, "MB");
                    break;
                case 50:
                    // Example: 100 MB at degree 50 gives 65 MB.
                    valueCompressionDegree = Math.Round(sizeInMb - (sizeInMb * 35 / 100), 2);
                    outputSize = string.Format("{0} {1}", valueCompressionDegree, "MB");
                    break;
                case 75:
                    valueCompressionDegree = Math.Round(sizeInMb - (sizeInMb * 55 / 100), 2);
                    outputSize = string.Format("{0} {1}", valueCompressionDegree, "MB");
                    break;
                case 100:
                    valueCompressionDegree = Math.Round(sizeInMb - (sizeInMb * 60 / 100), 2);
                    outputSize = string.Format("{0} {1}", valueCompressionDegree, "MB");
                    break;
            }

            return outputSize;
        }

        /// <summary>
        /// This method executes the command line commands that are furthermore calculated. 
        /// Each datum is read from the comboboxes and slider that are situated in <see cref="PD.VideoPanel"/>.
        /// UI is going to be blocked on purpose to inticate the user that the progress is running. ( see:<see cref="LoadAnimationPopup"/>)
        /// </summary>
        public void CompressVideoFile()
        {
            // Nothing happens without an active panel.
            if (activVideoPanel != null)
            {
                var currVm = (VideopanelViewmodel) activVideoPanel.DataContext;
                // ffmpeg.exe is expected next to the executing assembly. Without it no metadata
                // could be read when the video was added, so the user is told before any is used.
                var pFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string pathToProcess = pFolder + "\\ffmpeg.exe";
                if (!File.Exists(pathToProcess))
                {
                    MessageBox.Show(Language.Instance.ProcessNotFound, Language.Instance.ProcessNotFoundHint);
                    return;
                }
                var videoMetadata = currVm.VideoMetadata;
                string originFilepath = null;
                string sizeOfVideo;
                string videoCodec = null;
                string audioCodec = null;
                string vBitRate = null;
                string aBitRate = null;
                string vFrameRate = null;
                string sampleRate = null;
                string fixMode;
                string audioBitrateOption;
                string videoBitrateOption;
                originFilepath = currVm.FilePath;
                //Collecting the values to compose them as the command line command
                #region chkup for videocodec
                if (!string.IsNullOrEmpty(videoMetadata["VideoCodec"]) &&
                    !string.IsNullOrWhiteSpace(videoMetadata["VideoCodec"]))
                {
                    videoCodec = " -vcodec " + QuoteArgument(videoMetadata["VideoCodec"]);
                    // Any codec name containing "indeo" is replaced by h264. Every other source
                    // codec name is passed to ffmpeg unchanged as the output encoder.
                    if (videoMetadata["VideoCodec"].Contains("indeo"))
                        videoCodec = " -vcodec h264 ";
                }
                else
                {
                    videoCodec = " ";
                }
                #endregion
                #region chkup for video und audiobitrate
                if (!string.IsNullOrWhiteSpace(videoMetadata["VideoBitrate"]) &&
                    !string.IsNullOrEmpty(videoMetadata["VideoBitrate"]))
                {
                    vBitRate = videoMetadata["VideoBitrate"];
                }
                else
                {
                    vBitRate = " ";
                }
                if (!string.IsNullOrWhiteSpace(videoMetadata["AudioBitrate"]) &&
                    !string.IsNullOrEmpty(videoMetadata["AudioBitrate"]))
                {
                    aBitRate = videoMetadata["AudioBitrate"];
                }
                else
                {
                    aBitRate = " ";
                }
                #endregion
                #region chkup for audio und videosize and fixmode                
                // Audio is always re-encoded to MP3, whatever the source codec.
                audioCodec = " -acodec libmp3lame ";
                try
                {
                    // The try covers a missing "VideoSize" key, which the indexer reports with
                    // KeyNotFoundException. The other keys have no such guard.
                    if (!string.IsNullOrEmpty(videoMetadata["VideoSize"]) &&
                        !string.IsNullOrWhiteSpace(videoMetadata["VideoSize"]))
                    {
                        sizeOfVideo = " -s " + QuoteArgument(videoMetadata["VideoSize"]);
                    }
                    else
                    {
                        sizeOfVideo = " ";
                    }
                }
                catch
                {
                    sizeOfVideo = " ";
                }

                #endregion
                #region chkup for framerate and samplerate
                if (!string.IsNullOrWhiteSpace(videoMetadata["FrameRate"]) &&
                    !string.IsNullOrEmpty(videoMetadata["FrameRate"]))
                {
                    vFrameRate = " -r " + QuoteArgument(videoMetadata["FrameRate"]);
                }
                else
                {
                    vFrameRate = " ";
                }
                if (!string.IsNullOrWhiteSpace(videoMetadata["SampleRate"]) &&
                    !string.IsNullOrEmpty(videoMetadata["SampleRate"]))
                {
                    sampleRate = " -ar " + QuoteArgument(videoMetadata["SampleRate"]);
                }
                else
                {
                    sampleRate = " ";
                }
                #endregion

                // -y overwrites without asking. Stdin is redirected and never written, so a prompt
                // would otherwise stall the run.
                fixMode = " -y ";

                // The degree comes from the metadata key written by EstimateOutputSize, not from
                // the CompressionDegree property.
                string compressionDegree = videoMetadata["CompressionDegree"];
                try
                {
                    // Missing bitrates were set to a single space, so this test skips -b:v
                    // entirely rather than reducing it.
                    if (!string.IsNullOrWhiteSpace(vBitRate) && !string.IsNullOrEmpty(vBitRate))
                    {
                        // Both bitrate flags are in kbit/s.
                        videoBitrateOption = " -b:v " + ReduceParameter(compressionDegree, vBitRate) + "k ";
                    }
                    else
                    {
                        videoBitrateOption = " ";
                    }
                    if (!string.IsNullOrWhiteSpace(aBitRate) && !string.IsNullOrEmpty(aBitRate))
                    {
                        audioBitrateOption = " -b:a " + ReduceParameter(compressionDegree, aBitRate) + "k ";
                    }
                    else
                    {
                        audioBitrateOption = " ";
                    }
                }
                catch
                {
                    // A plain number is passed unreduced; anything else is left to ffmpeg.
                    double number;
                    videoBitrateOption = double.TryParse(vBitRate, out number) ? " -b:v " + QuoteArgument(vBitRate + "k") + " " : " ";
                    audioBitrateOption = double.TryParse(aBitRate, out number) ? " -b:a " + QuoteArgument(aBitRate + "k") + " " : " ";
                }
                // Stored so the completion handler can check and open the same file.
                string destinationPath = SetTargetPath(originFilepath, compressionDegree);
                _pathToPlay = destinationPath;
                // Every option sits between the input and the destination path, so all of them
                // apply to the output. Each fragment carries its own leading and trailing spaces,
                // which keep the concatenated tokens apart.
                string commandLineArguments = " -i \"" + originFilepath + "\"" + fixMode + videoCodec +
                                              audioCodec + sizeOfVideo +
                                              vFrameRate + sampleRate + videoBitrateOption + audioBitrateOption +
                                              "\"" + destinationPath + "\"";
                //Background worker will check for Progress        
                Bgw = new BackgroundWorker
                {
                    WorkerSupportsCancellation = true,
                    WorkerReportsProgress = true
                };
                // A new worker and process are created per call and replace the static fields.
                // Handlers are attached before RunWorkerAsync is called.
                Bgw.RunWorkerCompleted += worker_RunWorkerCompleted;
                Bgw.DoWork += worker_DoWork;
                Bgw.ProgressChanged += worker_ProgressChanged;

                //Seizing ffmpeg has to be called as a process in windows cmd
                Ffmpeg = new Process();
                var processStartInfo = new ProcessStartInfo(pathToProcess,
                    commandLineArguments)
                {
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true
                };
                Ffmpeg.EnableRaisingEvents = true;
                Ffmpeg.ErrorDataReceived += process_ErrorDataReceived;
                Ffmpeg.OutputDataReceived += process_OutputDataReceived;
                Ffmpeg.StartInfo = processStartInfo;
                // Reset per run, so the log holds only this run's stderr.
                ErrorOutput = new List<string>();
                try
                {
                    Bgw.RunWorkerAsync();
                    if (activVideoPanel.ProgressView.Value > 0)
                        activVideoPanel.ProgressView.Value = 0;
                    activVideoPanel.ProgressView.Visibility = Visibility.Visible;
                    VideoPanel.CancelCompressionButton.Visibility = Visibility.Visible;
                    activVideoPanel.CompressionSlider.IsEnabled = false;
                    C.IsCompressing = true;
                }
                catch (Exception)
                {
                    AbSettings.G.log(string.Concat(pathToProcess, " was either not found or ", activVideoPanel.ProgressView.Value, " makes trouble. At: ", DateTime.Now));
                }
            }
        }

        /// <summary>
        /// ffmpeg writes its log and progress to stderr, so the percentage comes from
        /// process_ErrorDataReceived; stdout lines are passed on as user state with 0 percent.
        /// </summary>
        private void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            Bgw.ReportProgress(0, e.Data);
        }

        /// <summary>
        /// This method is a delegate eventmethod that collects the erroroutput log.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            string line = e.Data;
            // The trailing null that marks end of stream is also stored here.
            ErrorOutput.Add(line);
            if (line != null && line.Contains("Duration: "))
            {
                // Takes only the eight characters HH:MM:SS after "Duration: " and drops the
                // fraction. Example: "Duration: 00:01:30.50," gives "00:01:30", which is 90
                // seconds.
                _duration = line.Substring(line.IndexOf("Duration: ", StringComparison.Ordinal) + "Duration: ".Length, "00:00:00".Length);
                _videoLength = DurationToSeconds(_duration);
            }
            if (line != null && line.Contains("frame="))
            {
                try
                {
                    string time = line.Substring(line.IndexOf("time=", StringComparison.Ordinal) + "time=".Length, "00:00:00".Length);
                    _reachedTime = DurationToSeconds(time);
                    // Example: time=00:00:45 against a 90 second duration gives 50. If no Duration
                    // line was seen, _videoLength is 0 and progress is Infinity or NaN, which
                    // fails the loop test, so nothing is reported.
                    var progress = _reachedTime / _videoLength * 100;
                    //Report the progress
                    while (progress <= 100)
                    {
                        Bgw.ReportProgress((int)progress);
                        //Counting 
                        System.Threading.Thread.Sleep(500);
                        if (Math.Abs(progress - 100) <= 0) { break; }
                        return;
                    }
                }
                catch (FormatException ex)
                {
                    AbSettings.G.log("This string caused an exception: " + line + " exception string: " + ex);
                }
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            activVideoPanel.ProgressView.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Violent method that starts the ffmpeg process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // PriorityClass can only be set on a started process. Both streams are redirected,
                // so both async reads must begin or a full pipe could block ffmpeg.
                Ffmpeg.Start();
                Ffmpeg.PriorityClass = ProcessPriorityClass.BelowNormal;
                Ffmpeg.BeginOutputReadLine();
                Ffmpeg.BeginErrorReadLine();
                // The parameterless WaitForExit also waits for the redirected async handlers to
                // finish, so ErrorOutput is complete before the completion handler logs it.
                Ffmpeg.WaitForExit();
                // The exit code must be read before Close releases the process information. If
                // Start throws, _exitCode keeps its earlier value.
                _exitCode = Ffmpeg.ExitCode;
                Ffmpeg.Close();
            }
            catch (Exception ex)
            {
                AbSettings.G.log(string.Concat("Do work event args: ", e.ToString(), " ffmpeg exitcode is: ", _exitCode, ex));
            }
        }

        /// <summary>
        /// This method handles all the things after the Background worker is completed. This time, the user will be notified about 
        /// the succeesfull outcome and the cut. Or, if something is going wrong the user gets informed about that too. Plus, for both
        /// kind of outcomes the user will get a chance to play or watch the video directly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            #region Report Completion
            // Runs on the UI thread. Success needs exit code 0 and an output file with a non-zero
            // length. An exit code of -1, which a killed (cancelled) ffmpeg gives, is only logged.
            FileInfo targetFileInfos = new FileInfo(_pathToPlay);
            activVideoPanel.ProgressView.Visibility = Visibility.Hidden;
            activVideoPanel.CompressionSlider.IsEnabled = true;
            C.IsCompressing = false;
            if (_exitCode != -1)
            {
                if (_exitCode == 0 && targetFileInfos.Exists && targetFileInfos.Length != 0)
                {
                    // Shows the result dialog modally, and only when no EndCompressionWindow is
                    // already open.
                    if (!IsWindowOpen(nameof(EndCompressionWindow)))
                    {
                        var w = new EndCompressionWindow(_pathToPlay, (VideopanelViewmodel)activVideoPanel.DataContext);
                        w.ShowDialog();
                    }
                }
                else
                {
                    MessageBox.Show(Language.Instance.CompressionUnsuccessfull, Language.Instance.CompressionUnsuccessfullHint);
                    AbSettings.G.log("Error output for the file: " + _pathToPlay + " is: " + string.Join(Environment.NewLine, ErrorOutput));
                }
            }
            else
            {
                AbSettings.G.log("Error output for file: " + _pathToPlay + " is: " + string.Join(Environment.NewLine, ErrorOutput));
            }

            #endregion
        }

        /// <summary>
        /// This method converts the video to a .avi format in order to play it in mediaelement. 
        /// <see cref="VideoTypes"/> claims that .RM and .VOB are not playableable directly so this is the crude way to handle these files.
        /// Actually, this is ,in general, an obsolete method. Because it gets called on backplane when meeting the correct condition.
        /// Only if someone wants to use this method again one should deleted the condition in C; class ( Collection) in 
        /// <see cref="VideoPanel.VideoMetadata"/>.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public void ConvertToAvi(string path, string name)
        {
            string folderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Bgw = new BackgroundWorker();
            Ffmpeg = new Process();
            Bgw.WorkerReportsProgress = true;
            Bgw.WorkerSupportsCancellation = true;
            Bgw.RunWorkerCompleted += worker_RunWorkerCompletedToPlay;
            Bgw.DoWork += worker_DoWorkToPlay;
            Bgw.ProgressChanged += worker_ProgressChangedToPlay;
            // The AVI goes to ProgramDefaultDirectory\name\name.avi. If that file exists it is
            // played at once without converting.
            string sameFolder = C.ProgramDefaultDirectory + "\\" + GetVideoName(name);
            _pathToPlay = sameFolder + "\\" + GetVideoName(name) + ".avi";
            if (File.Exists(_pathToPlay))
            {
                try
                {
                    if (activVideoPanel.Loader.Visibility == Visibility.Visible)
                    {
                        activVideoPanel.Loader.Visibility = Visibility.Hidden;
                    }
                    var vPViewmodel = new VideoPlayerViewModel(_pathToPlay);
                    VideoPlayer playerWindow = new VideoPlayer
                    {
                        DataContext = vPViewmodel
                    };
                    playerWindow.Show();
                    playerWindow.Play.IsEnabled = false;
                    playerWindow.Player.Play();
                }
                catch (FileNotFoundException ex)
                {
                    AbSettings.G.log(_pathToPlay + " was not found!" + ex);
                }
            }
            else
            {
                // This branch and the next differ only in creating the folder first.
                if (Directory.Exists(sameFolder) && !File.Exists(_pathToPlay))
                {
                    // -q:v 0 and -q:a 0 ask for the highest quality. Output is not redirected
                    // here, so no stream reading is needed.
                    Ffmpeg.StartInfo.Arguments = " -i \"" + path + "\" -q:v 0 -q:a 0 \"" + _pathToPlay + "\"";
                    Ffmpeg.StartInfo.WorkingDirectory = folderPath;
                    Ffmpeg.StartInfo.FileName = "ffmpeg.exe";
                    Ffmpeg.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    Bgw.RunWorkerAsync();
                    activVideoPanel.Loader.Visibility = Visibility.Visible;
                    activVideoPanel.CompressionSlider.IsEnabled = false;
                    C.IsCompressing = true;
                }
                else if (!Directory.Exists(sameFolder) && !File.Exists(_pathToPlay))
                {
                    sameFolder = C.ProgramDefaultDirectory + "\\" + GetVideoName(name);
                    Directory.CreateDirectory(sameFolder);
                    _pathToPlay = sameFolder + "\\" + GetVideoName(name) + ".avi";
                    Ffmpeg.StartInfo.Arguments = " -i \"" + path + "\" -q:v 0 -q:a 0 \"" + _pathToPlay + "\"";
                    Ffmpeg.StartInfo.WorkingDirectory = folderPath;
                    Ffmpeg.StartInfo.FileName = "ffmpeg.exe";
                    Ffmpeg.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    Bgw.RunWorkerAsync();
                    activVideoPanel.Loader.Visibility = Visibility.Visible;
                    activVideoPanel.CompressionSlider.IsEnabled = false;
                    C.IsCompressing = true;
                }
            }
        }
        /// <summary>
        /// This method obsolete if compression turns into action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_ProgressChangedToPlay(object sender, ProgressChangedEventArgs e)
        {
            activVideoPanel.Loader.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// This method obsolete if compression turns into action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_DoWorkToPlay(object sender, DoWorkEventArgs e)
        {
            // No try here, so exceptions reach RunWorkerCompletedEventArgs.Error and _exitCode
            // keeps its earlier value.
            Ffmpeg.Start();
            Ffmpeg.PriorityClass = ProcessPriorityClass.BelowNormal;
            Ffmpeg.WaitForExit();
            _exitCode = Ffmpeg.ExitCode;
            Ffmpeg.Close();
        }
        /// <summary>
        /// This method obsolete if compression turns into action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_RunWorkerCompletedToPlay(object sender, RunWorkerCompletedEventArgs e)
        {
            activVideoPanel.Loader.Visibility = Visibility.Hidden;
            activVideoPanel.CompressionSlider.IsEnabled = true;
            C.IsCompressing = false;
            // ffmpeg ends a failed conversion with a nonzero exit code; a worker error means it
            // did not run at all.
            if (e.Error == null && _exitCode == 0)
            {
                try
                {
                    // The player opens only for an existing, non-empty file.
                    if (File.Exists(_pathToPlay) && new FileInfo(_pathToPlay).Length != 0)
                    {
                        var vPViewmodel = new VideoPlayerViewModel(_pathToPlay);
                        VideoPlayer playerWindow = new VideoPlayer
                        {
                            DataContext = vPViewmodel
                        };
                        playerWindow.Show();
                        playerWindow.Play.IsEnabled = false;
                        playerWindow.Player.Play();
                    }
                }
                catch (FileLoadException ex)
                {
                    AbSettings.G.log(_pathToPlay + " could not be played!" + ex);
                }
            }
            else
            {
                AbSettings.G.log(_pathToPlay + " could not be converted! ffmpeg exitcode is: " + _exitCode + " " + e.Error);
                MessageBox.Show(Language.Instance.ConversionFailed, Language.Instance.ConversionFailedHint);
            }
        }
        /// <summary>
        /// <see cref="IsWindowOpen"/> is a little helperway to check if in a collection a certain window is still open.
        /// </summary>
        /// <param name="windowName"></param>
        /// <returns></returns>
        public static bool IsWindowOpen(string windowName)
        {
            bool isOpen = false;
            var windowCollection = Application.Current.Windows;
            // ReSharper disable once LoopCanBePartlyConvertedToQuery
            foreach (var window in windowCollection)
            {
                // Compares the short type name only; namespaces are ignored.
                if (window.GetType().Name.Equals(windowName))
                {
                    isOpen = true;
                }
            }
            return isOpen;
        }
        /// <summary>
        /// This method generates a name for the folder that gets generated for each compression action.
        /// Inside these folders could be many versions of the video that got compressed sequentially.
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public string GetVideoName(string fullName)
        {
            // The same name is used for the per-video folder and for the output file name.
            return Path.GetFileNameWithoutExtension(fullName);
        }
        /// <summary>
        /// This method parses the read duration according to a timerpattern into an int value.
        /// </summary>
        /// <param name="wholeDuration"></param>
        /// <returns></returns>
        public static float DurationToSeconds(string wholeDuration)
        {
            // Returns whole seconds; empty, whitespace-only or colon-free input gives 0. Example:
            // "01:02:03" gives 3723.
            int totalSeconds = 0;
            if (!string.IsNullOrEmpty(wholeDuration) && !string.IsNullOrWhiteSpace(wholeDuration))
            {
                int hours = 0;
                int minutes = 0;
                int seconds = 0;
                if (wholeDuration.Contains(":"))
                {
                    var durations = wholeDuration.Split(':');
                    try
                    {
                        hours = Convert.ToInt32(durations[0]);
                        minutes = Convert.ToInt32(durations[1]);
                        seconds = Convert.ToInt32(durations[2]);
                    }
                    catch (FormatException fo)
                    {
                        // A part that is no number counts as 0.
                        int.TryParse(durations[0], out hours);
                        int.TryParse(durations[1], out minutes);
                        int.TryParse(durations[2], out seconds);
                        AbSettings.G.log("Those strings caused the exception: " + durations[0] + durations[1] + durations[2] + "exception string: " + fo);
                    }
                    totalSeconds = seconds + (minutes * 60) + (hours * 3600);
                }
                else
                {
                    totalSeconds = 0;
                }

            }
            return totalSeconds;
        }

        /// <summary>
        /// This method composes the path string for the output. Actually it inventes its own substructure in the applications
        /// own folder structure. 
        /// </summary>
        /// <param name="originFilepath"></param>
        /// <param name="compressionDegree"></param>
        /// <returns></returns>
        private string SetTargetPath(string originFilepath, string compressionDegree)
        {
            string targetPath = null;
            string outputFileName = null;
            string currFilename = Path.GetFileNameWithoutExtension(originFilepath);
            var currExtension = Path.GetExtension(originFilepath);
            // Example: clip.mp4 at degree 50 becomes clip_50.mp4 in ProgramDefaultDirectory\clip.
            // The source extension, and so its container, is kept.
            outputFileName = $"{currFilename}_{compressionDegree}";
            if (!Directory.Exists(C.ProgramDefaultDirectory + "\\" + currFilename))
                Directory.CreateDirectory(C.ProgramDefaultDirectory + "\\" + currFilename);

            if (Directory.GetFiles(C.ProgramDefaultDirectory + "\\" + currFilename).Length == 0)
                targetPath = C.ProgramDefaultDirectory + "\\" + currFilename + "\\" + outputFileName + currExtension;
            else
            {
                var filesInDirc = Directory.GetFiles(C.ProgramDefaultDirectory + "\\" + currFilename);
                foreach (var item in filesInDirc)
                {
                    // Names are compared without extensions, so an existing clip_50.avi also
                    // triggers the suffix. Each match appends another "_dup", for example
                    // clip_50_dup.
                    if (Path.GetFileNameWithoutExtension(item).Equals(outputFileName))
                        outputFileName = $"{outputFileName}_dup";
                }
                targetPath = C.ProgramDefaultDirectory + "\\" + currFilename + "\\" + outputFileName + currExtension;
            }
            return targetPath;
        }

        /// <summary>
        /// Quotes one value by the Windows command-line rules. Backslashes count as literal unless
        /// a quote follows, so a run of n backslashes before a quote becomes 2n+1 and the quote is
        /// escaped. Trailing backslashes are doubled before the closing quote. Example: a\"b
        /// becomes "a\\\"b" and C:\dir\ becomes "C:\dir\\". A null value yields "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    sb.Append('\\', backslashes);
                }
                sb.Append(c);
                backslashes = 0;
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Lowers a bitrate by the compression degree in percent. Example: 1000 at degree 50 gives
        /// 500. Degree 100 is capped at 0.9, so 1000 gives 100 instead of 0. A result at or below
        /// zero falls back to the original value. Both inputs are parsed with the current culture,
        /// so a non-numeric value throws FormatException.
        /// </summary>
        private string ReduceParameter(string compressionDegree, string originValue)
        {
            double sizeInKb = Convert.ToDouble(originValue);
            double sizeInDegree = Convert.ToDouble(compressionDegree) / 100;
            // Without this cap, degree 100 would give exactly 0 and the original bitrate would be
            // used instead.
            if (sizeInDegree == 1)
                sizeInDegree = 0.9;
            double calcedValue = sizeInKb - (sizeInKb * sizeInDegree);
            return calcedValue > 0 ? calcedValue.ToString(CultureInfo.InvariantCulture) : originValue;
        }
        #endregion
    }
}
