using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using VideoCompressor.Controls;
using VideoCompressor.Controls.Forms;
using VideoCompressor.ViewModel;
using VideoCompressor.Utils;
using AbSettings;

namespace VideoCompressor
{
    /// <summary>
    /// Builds an ffmpeg command line from the active panel's metadata, runs the encoder on a
    /// BackgroundWorker and turns its stderr lines into progress for the panel.
    /// </summary>
    class Compressor
    {
        /// <summary>
        /// Taken from C.ActivVideoPanel once, when the instance is created. A panel selected later
        /// is not seen by this instance.
        /// </summary>
        private VideoPanel activVideoPanel = C.ActivVideoPanel;
        private Random RandemGen = new Random();
        /// <summary>
        /// Static, so all instances share these two. Every call of CompressVideoFile or
        /// ConvertToAvi replaces both, and the handlers always use the latest ones.
        /// </summary>
        public static BackgroundWorker Bgw;
        public static Process Ffmpeg;
        private string _duration;
        /// <summary>
        /// Seconds read from the "Duration: " line. _reachedTime holds the seconds from the "time="
        /// of the latest progress line.
        /// </summary>
        private float _videoLength;
        private float _reachedTime;
        /// <summary>
        /// ffmpeg's exit code: 0 sends the completion handlers on to check the output file. The
        /// compression handler only logs -1, which a killed (cancelled) ffmpeg gives.
        /// </summary>
        private int _exitCode;
        private string _pathToPlay;      
        /// <summary>
        /// Every stderr line is kept for the failure log, including the null that ends the stream.
        /// </summary>
        private List<string> ErrorOutput;
        

        /// <summary>
        /// This empty Constructor is for the cases the information has to be retrieved directly from the selected videofile.
        /// </summary>
        public Compressor()
        {    
        }
        
        /// <summary>
        /// This constructor takes the video meta data as well as compression degree.
        /// </summary>
        /// <param name="videoMetadata"></param>
        /// <param name="compressionDegree"></param>
        public Compressor(Dictionary<string, string> videoMetadata, double compressionDegree, VideopanelViewmodel vm)
        {
            VideoMetadata = videoMetadata;
            CompressionDegree = compressionDegree;
            ViewModel = vm;            
        }

        /// <summary>
        /// This dictionary is just to keep the video meta data in it.
        /// </summary>
        public Dictionary<string, string> VideoMetadata
        {
            get;
            set;
        }

        /// <summary>
        /// This property is to forward the deepness of bitrate reduction to the class compressor.
        /// </summary>
        public double CompressionDegree
        {
            get; set;
        }

        /// <summary>
        /// To get the info from the viewmodel. 
        /// </summary>
        public VideopanelViewmodel ViewModel
        {
            get; set;
        }

        /// <summary>
        /// This is not really used.
        /// </summary>
        public string ResolutionToApply
        {
            get; set;
        }

        /// <summary>
        /// This is not really used.
        /// </summary>
        public string VideoCodecToApply
        {
            get; set;
        }

        /// <summary>
        /// This is not really used.
        /// </summary>
        public string AudioCodecToApply
        {
            get; set;
        }

        /// <summary>
        /// This is not really used.
        /// </summary>
        public string VBitrateToApply
        {
            get; set;
        }

        /// <summary>
        /// This is not really used.
        /// </summary>
        public string ABitrateToApply
        {
            get; set;
        }

        /// <summary>
        /// This is not really used.
        /// </summary>
        public string SampleRateToApply
        {
            get; set;
        }

        /// <summary>
        /// This is not really used.
        /// </summary>
        public string FrameRateToApply
        {
            get; set;
        }

        /// <summary>
        /// This method estimates the Videofilesize by percentage.
        /// </summary>
        /// <returns>String with the estimated size of the compressed videofile</returns>
        public string EstimateOutputSize()
        {
            string returnString = null;
            // Estimates the Video file size by percentage
            int degree;
            double original;
            double newValue;

            // int.Parse takes only whole numbers, so a fractional degree throws FormatException
            // here.
            double dC = CompressionDegree;
            degree = int.Parse(dC.ToString(CultureInfo.InvariantCulture));

            // Size is expected as a number followed by "MB", e.g. "200.5 MB" gives 200.5. The text
            // before the first 'M' is parsed with the current culture.
            original = System.Convert.ToDouble(ViewModel.Size.Split('M')[0]);
            // Stored under "CompressionDegree" in invariant form so later steps can read the
            // degree from the metadata.
            VideoMetadata["CompressionDegree"] = CompressionDegree.ToString(CultureInfo.InvariantCulture);

            // Only 0, 25, 50, 75 and 100 give an estimate; any other degree returns null. Example:
            // 200 MB at 50 gives 200 - 70 = 130 MB.
            switch (degree)
            {
                case 0:
                    newValue = Math.Round(original - (original * 5 / 100), 2);
                    returnString = string.Format("{0} {1}", newValue, "MB");
                    break;
                case 25:
                    newValue = Math.Round(original - (original * 15 / 100), 2);
                    returnString = string.Format("{0} {1}", newValue, "MB");
                    break;
                case 50:
                    newValue = Math.Round(original - (original * 35 / 100), 2);
                    returnString = string.Format("{0} {1}", newValue, "MB");
                    break;
                case 75:
                    newValue = Math.Round(original - (original * 55 / 100), 2);
                    returnString = string.Format("{0} {1}", newValue, "MB");
                    break;
                case 100:
                    newValue = Math.Round(original - (original * 60 / 100), 2);
                    returnString = string.Format("{0} {1}", newValue, "MB");
                    break;
            }

            return returnString;
        }


        /// <summary>
        /// This is the main methode. It is used to set all parameters and start compression.
        /// </summary>
       public void CompressVideoFile()
        {
            // Without an active panel the call does nothing.
            if (activVideoPanel != null)
            {
                var videoPanelViewModel = (VideopanelViewmodel)activVideoPanel.DataContext;
                var vidata = videoPanelViewModel.VideoMetadata;

                string pathToOrigin = null;
                string sizeOfOutput = null;
                string myFormat = null;
                string codec = null;
                string vidBit = null;
                string audioBit = null;               
                string ar = null;
                string audioC = null;
                string compD = null;
                string filter = null;
                string formatDepsVal = null;
                string hz = null;
                string outputFormat = null;
                string videoC = null;


                pathToOrigin = videoPanelViewModel.FilePath;
                Path.GetExtension(pathToOrigin);


                // An empty codec adds no -vcodec, which leaves the choice to ffmpeg. Names
                // containing indeo, wmv or vc1 are replaced by h264.
                if (!string.IsNullOrEmpty(vidata["VideoCodec"]) && !string.IsNullOrWhiteSpace(vidata["VideoCodec"]))
                {
                    codec = " -vcodec " + vidata["VideoCodec"];

                    if (vidata["VideoCodec"].Contains("indeo") || vidata["VideoCodec"].Contains("wmv") || vidata["VideoCodec"].Contains("vc1"))
                    {
                        codec = " -vcodec h264 ";
                    }
                }
                else
                {
                    codec = " ";
                }


                // Bitrates are kept raw here and reduced further down. " " marks a missing value.
                if (!string.IsNullOrWhiteSpace(vidata["VideoBitrate"]) && !string.IsNullOrEmpty(vidata["VideoBitrate"]))
                {
                    vidBit = vidata["VideoBitrate"];
                   
                }
                else
                {
                    vidBit = " ";
                }


                
                if (!string.IsNullOrWhiteSpace(vidata["AudioBitrate"]) && !string.IsNullOrEmpty(vidata["AudioBitrate"]))
                {
                    audioBit = vidata["AudioBitrate"];
 
                }
                else
                {
                    audioBit = " ";
                }


                // Audio is always re-encoded with libmp3lame.
                try
                {
                    audioC = " -acodec libmp3lame ";
                }
                catch (Exception ex)
                {
                    audioC = " -acodec mp3 ";
                }


                try
                {
                    if (!string.IsNullOrEmpty(vidata["VideoSize"]) && !string.IsNullOrWhiteSpace(vidata["VideoSize"]))
                    {
                        sizeOfOutput = " -s " + vidata["VideoSize"];         
                    }
                    else
                    {
                        sizeOfOutput = " ";
                    }
                }
                catch
                {
                    sizeOfOutput = " ";
                }

                if (!string.IsNullOrWhiteSpace(vidata["FrameRate"]) && !string.IsNullOrEmpty(vidata["FrameRate"]))
                {
                    hz = " -r " + vidata["FrameRate"];
                }
                else
                {
                    hz = " ";
                }


                if (!string.IsNullOrWhiteSpace(vidata["SampleRate"]) && !string.IsNullOrEmpty(vidata["SampleRate"]))
                {
                    ar = " -ar " + vidata["SampleRate"];
                }
                else
                {
                    ar = " ";
                }

                // -y lets ffmpeg overwrite the output without asking. With stdin redirected,
                // nothing would answer the prompt.
                filter = " -y ";

                // The degree written by EstimateOutputSize, as an invariant string such as "50".
                compD = vidata["CompressionDegree"];

                // Metadata bitrates are taken as kbit/s, since "k" is appended. Example: 1000 at
                // degree 50 gives " -b:v 500k ". If ReduceParameter throws, the catch below passes
                // a raw value unreduced where it is a plain number.
                try
                {
                    if (!string.IsNullOrWhiteSpace(vidBit) && !string.IsNullOrEmpty(vidBit))
                    {
                        vidBit = " -b:v " + ReduceParameter(compD, vidBit) + "k ";
      
                    }
                    else
                    {
                        vidBit = " ";
                    }

                    if (!string.IsNullOrWhiteSpace(audioBit) && !string.IsNullOrEmpty(audioBit))
                    {
                        audioBit = " -b:a " + ReduceParameter(compD, audioBit) + "k ";  
                    }
                    else
                    {
                        audioBit = " ";
                    }

                }
                catch
                {
                    // A bitrate that was reduced stays, a plain number is passed unreduced, and
                    // anything else is left to ffmpeg.
                    double number;
                    if (!vidBit.StartsWith(" -b:v "))
                        vidBit = double.TryParse(vidBit, out number) ? " -b:v " + vidBit + "k " : " ";
                    audioBit = double.TryParse(audioBit, out number) ? " -b:a " + audioBit + "k " : " ";
                }
                // Must be set before the worker starts, because the completion handler checks this
                // path for the result.
                formatDepsVal = SetTargetPath(pathToOrigin, compD);
                _pathToPlay = formatDepsVal;


                // Order matters to ffmpeg: the input comes first, then the output options, then
                // the quoted output path last, so the options apply to that output. A null part
                // adds nothing to the concatenation.
                outputFormat = " -i \"" + pathToOrigin + "\"" + filter + codec  + audioC + sizeOfOutput + myFormat + hz + ar + vidBit  + audioBit + "\"" + formatDepsVal + "\"";

                Bgw = new BackgroundWorker();
                Bgw.WorkerSupportsCancellation = true;
                Bgw.WorkerReportsProgress = true;
                Bgw.RunWorkerCompleted += worker_RunWorkerCompleted;
                Bgw.DoWork += worker_DoWork;
                Bgw.ProgressChanged += worker_ProgressChanged;

                Ffmpeg = new Process();
                // ffmpeg.exe must lie in the same directory as the running assembly.
                string execPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string fullPath = execPath + "\\ffmpeg.exe";               
                ProcessStartInfo info = new ProcessStartInfo(fullPath, outputFormat);
                // Redirection requires UseShellExecute false. BeginOutputReadLine and
                // BeginErrorReadLine in worker_DoWork need both streams redirected, and ffmpeg
                // writes its duration and progress to stderr.
                info.RedirectStandardError = true;
                info.RedirectStandardOutput = true;
                info.RedirectStandardInput = true;                    
                info.UseShellExecute = false;
                info.WindowStyle = ProcessWindowStyle.Hidden;
                info.CreateNoWindow = true;
                Ffmpeg.EnableRaisingEvents = true;        
                Ffmpeg.ErrorDataReceived += process_ErrorDataReceived;
                Ffmpeg.OutputDataReceived += process_OutputDataReceived;
                Ffmpeg.StartInfo = info;
                ErrorOutput = new List<string>();

                // Checked before anything starts, so a missing encoder leaves the panel untouched
                // and only shows a message.
                if (File.Exists(fullPath))
                {
                    try
                    {
                        // The worker starts first. Then the bar is reset to 0 and shown, the
                        // slider is locked, and C.IsCompressing stays true until
                        // worker_RunWorkerCompleted clears it.
                        Bgw.RunWorkerAsync();                    
                        if (activVideoPanel.ProgressView.Value > 0)
                        {                          
                            activVideoPanel.ProgressView.Value = 0;                       
                        }
                        activVideoPanel.ProgressView.Visibility = Visibility.Visible;
                        activVideoPanel.CompressionSlider.IsEnabled = false;
                        C.IsCompressing = true;                      
                    }
                    catch (Exception ex)
                    {
                        AbSettings.G.log(fullPath + " was either not found or " + activVideoPanel.ProgressView.Value + " makes trouble. At: " + DateTime.Now);
                    }
                }
                else
                {
                    MessageBox.Show(Language.Instance.ProcessNotFound, Language.Instance.ProcessNotFoundHint);
                }
            }
        }              

        void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Each stdout line reports 0 percent, and worker_ProgressChanged writes that into the
            // bar.
            Bgw.ReportProgress(0, e.Data);
        }

        void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Runs on a reader thread, not the UI thread. e.Data is null once the stream ends.
            var cData = e.Data;
            ErrorOutput.Add(cData);

            if (cData != null && cData.Contains("Duration: "))
            {
                // Takes the 8 characters after "Duration: ", e.g. "Duration: 00:03:25.40" gives
                // "00:03:25", which is 205 s. Fractions are dropped.
                _duration =
                                    cData.Substring(
                                        cData.IndexOf("Duration: ", StringComparison.Ordinal) +
                                        ("Duration: ").Length, ("00:00:00").Length);

                _videoLength = DurationToSeconds(_duration);
            }

            // Example: time=00:01:42 with a 205 s video gives 49.76, reported as 49. If no
            // duration has been seen, _videoLength is 0, the quotient is infinite or NaN, and
            // nothing is reported.
            if (cData != null && cData.Contains("frame="))
            {
                try
                {
                    _reachedTime =
                            DurationToSeconds(cData.Substring(cData.IndexOf("time=", StringComparison.Ordinal) + ("time=").Length,
                                ("00:00:00").Length));
                    // Bgw is the Backgroundworker in the main thread.

                    var currentProgress = (_reachedTime / _videoLength) * 100;
                    // Runs at most once: it reports, sleeps 500 ms on the reader thread, and
                    // returns. The sleep holds back the reading of later stderr lines.
                    while (currentProgress <= 100)
                    {
                        Bgw.ReportProgress((int)currentProgress);
                        System.Threading.Thread.Sleep(500);
                        if (Math.Abs(currentProgress - 100) == 0)
                            break;
                        return;
                    }
                    if (Math.Abs(currentProgress - 100) == 0)
                        return;
                }
                catch (FormatException fe)
                {
                    AbSettings.G.log("This string caused an exception: " + cData + " exception string: " + fe);
                }
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that called RunWorkerAsync, so the control
        /// can be set directly.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            activVideoPanel.ProgressView.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on a pool thread. PriorityClass can only be set once the process is running, and
        /// ExitCode must be read before Close releases the handle. If anything throws, _exitCode
        /// keeps its earlier value, which is 0 on a fresh instance.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Ffmpeg.Start();
                Ffmpeg.PriorityClass = ProcessPriorityClass.BelowNormal;
                Ffmpeg.BeginOutputReadLine();
                Ffmpeg.BeginErrorReadLine();
                Ffmpeg.WaitForExit();
                _exitCode = Ffmpeg.ExitCode;
                Ffmpeg.Close();
            }
            catch (Exception ex)
            {
                AbSettings.G.log("Do work event args: " + e.ToString() + " ffmpeg exitcode is: " + _exitCode + ex);
            }
        }

        /// <summary>
        /// This is the routine, after the compression has been finished.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Success needs exit code 0 and a non-empty output file. An exit code of -1, which a
            // killed (cancelled) ffmpeg gives, is only logged, with no message.
            FileInfo fInfo = new FileInfo(_pathToPlay);

            activVideoPanel.ProgressView.Visibility = Visibility.Hidden;
            activVideoPanel.CompressionSlider.IsEnabled = true;
            C.IsCompressing = false;

            // If no IsWindowOpen, is not to force the complaint popup if the  EndCompressionWindow is already open
            if (_exitCode != -1)
            {
                if (_exitCode == 0 && fInfo.Exists && fInfo.Length != 0)
                {
                    // ShowDialog blocks until the window closes.
                    if (!IsWindowOpen("EndCompressionWindow"))
                    {
                        EndCompressionWindow endCompWin = new EndCompressionWindow(_pathToPlay, (VideopanelViewmodel)activVideoPanel.DataContext);
                        endCompWin.ShowDialog();
                    }
                }
                else
                {
                    MessageBox.Show(Language.Instance.CompressionUnsuccessfull,
                    Language.Instance.CompressionUnsuccessfullHint);

                    AbSettings.G.log("Error output for the file: " + _pathToPlay + " is: " + string.Join(Environment.NewLine, ErrorOutput));
                }
            }
            else
            {
                AbSettings.G.log("Error output for file: " + _pathToPlay + " is: " + string.Join(Environment.NewLine, ErrorOutput)); 
            }
        }             
       

        /// <summary>
        /// 
        /// This method creates an AVI File from a MP4, M4V, MOV, WMV or MKV in a certain directory and plays it.
        /// Reason for that is, that most users are not able to install a suited codec for a certain file.
        /// In this way they just get an AVI which might also not play perfectly but way better hopefully...
        /// 
        /// AVI is an old, huge file format. It might make troublese, which you can check first by playing it.
        /// It should be playable by the windows media player or Divx.
        /// 
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param> 
        public void ConvertToAvi(string path, string name)
        {     
            // The index for a new directory is always 0. Every now and then people, double click on this
            // Directory. For this I need to create at any time a new Directory named by the videofilename.
            // Afterwards there should not be any other directories

            string execPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Bgw = new BackgroundWorker();
            Ffmpeg = new Process();
            Bgw.WorkerReportsProgress = true;
            Bgw.WorkerSupportsCancellation = true;
            Bgw.RunWorkerCompleted += worker_RunWorkerCompletedToPlay;
            Bgw.DoWork += worker_DoWorkToPlay;
            Bgw.ProgressChanged += worker_ProgressChangedToPlay;

            // The AVI goes to ProgramDefaultDirectory\<name>\<name>.avi, e.g. clip.mov becomes
            // clip\clip.avi.
            var currentPath = C.ProgramDefaultDirectory + "\\" + GetVideoName(name);
            _pathToPlay = currentPath + "\\" + GetVideoName(name) + ".avi";

            // An AVI from an earlier conversion is played at once, without converting again.
            if (File.Exists(_pathToPlay))
            {
                try
                {
                    if(activVideoPanel.Loader.Visibility == Visibility.Visible)
                        activVideoPanel.Loader.Visibility = Visibility.Hidden;
                        

                    VideoPlayerViewModel vpv = new VideoPlayerViewModel(_pathToPlay);
                    VideoPlayer vp = new VideoPlayer() { DataContext = vpv };
                    vp.Show();
                    vp.Play.IsEnabled = false;
                    vp.Player.Play();

                }
                catch (FileNotFoundException fnfe)
                {
                    AbSettings.G.log(_pathToPlay + " was not found!" + fnfe);
                }
            }
            else if( Directory.Exists(currentPath) && !File.Exists(_pathToPlay))
            {                
                // No -y is needed, since this branch runs only when the .avi is absent. -q:v 0 and
                // -q:a 0 set quality scale values instead of bitrates. With the default
                // UseShellExecute the process starts through the shell, and WorkingDirectory is
                // where ffmpeg.exe is looked up. No output is read, so only the Loader shows
                // activity.
                Ffmpeg.StartInfo.Arguments = " -i \"" + path + "\" -q:v 0 -q:a 0 \"" + _pathToPlay + "\"";
                Ffmpeg.StartInfo.WorkingDirectory = execPath;
                Ffmpeg.StartInfo.FileName = "ffmpeg.exe";
                Ffmpeg.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;                           
                
                Bgw.RunWorkerAsync();

                activVideoPanel.Loader.Visibility = Visibility.Visible;               
                activVideoPanel.CompressionSlider.IsEnabled = false;
                C.IsCompressing = true;

            }
            else if (!Directory.Exists(currentPath)&& !File.Exists(_pathToPlay))
            {
                // The same paths as above, built again after the directory is created.
                currentPath = C.ProgramDefaultDirectory + "\\" + GetVideoName(name);
                Directory.CreateDirectory(currentPath);
                _pathToPlay = currentPath + "\\" + GetVideoName(name) + ".avi";

                Ffmpeg.StartInfo.Arguments = " -i \"" + path + "\" -q:v 0 -q:a 0 \"" + _pathToPlay + "\"";
                Ffmpeg.StartInfo.WorkingDirectory = execPath;
                Ffmpeg.StartInfo.FileName = "ffmpeg.exe";
                Ffmpeg.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
               

                Bgw.RunWorkerAsync();

                activVideoPanel.Loader.Visibility = Visibility.Visible;
                activVideoPanel.CompressionSlider.IsEnabled = false;
                C.IsCompressing = true;
            }
        }

        private void worker_ProgressChangedToPlay(object sender, ProgressChangedEventArgs e)
        {
            activVideoPanel.Loader.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// An exception here reaches worker_RunWorkerCompletedToPlay as e.Error.
        /// </summary>
        private void worker_DoWorkToPlay(object sender, DoWorkEventArgs e)
        {
            Ffmpeg.Start();
            Ffmpeg.PriorityClass = ProcessPriorityClass.BelowNormal;
            Ffmpeg.WaitForExit();
            _exitCode = Ffmpeg.ExitCode;
            Ffmpeg.Close();
        }

        /// <summary>
        /// The player opens only for a non-empty AVI.
        /// </summary>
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
                    if (File.Exists(_pathToPlay)&& new FileInfo(_pathToPlay).Length != 0)
                    {
                        VideoPlayerViewModel vpv = new VideoPlayerViewModel(_pathToPlay);
                        VideoPlayer vp = new VideoPlayer() { DataContext = vpv };
                        vp.Show();
                        vp.Play.IsEnabled = false;
                        vp.Player.Play();
                    }
                }
                catch (FileLoadException fle)
                {
                    AbSettings.G.log(_pathToPlay + " could not be played!" + fle);
                }
            }
            else
            {
                AbSettings.G.log(_pathToPlay + " could not be converted! ffmpeg exitcode is: " + _exitCode + " " + e.Error);
                MessageBox.Show(Language.Instance.ConversionFailed, Language.Instance.ConversionFailedHint);
            }
        }


        /// <summary>
        /// This method is to check, if a certain window is open.
        /// </summary>
        /// <param name="windowName"> Indicates the name of the popup window.</param>
        /// <returns></returns>
        public static bool IsWindowOpen(string windowName)
        {
            // Matches the runtime type's short name, not the window's Name or Title.
            // Application.Current.Windows must be read on the UI thread.
            bool isOpen = false;
            WindowCollection allWindows = Application.Current.Windows;

            foreach(var window in allWindows)
            {
                if (window.GetType().Name.Equals(windowName))
                    isOpen = true;

            }

            return isOpen;
        }



        /// <summary>
        /// This method returns the name of the video, which is the filename without extension
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns> the video name as string</returns>
        public string GetVideoName(string fullName)
        {
            var videoName = Path.GetFileNameWithoutExtension(fullName);

            return videoName;
        }



        /// <summary>
        /// This method processes the duration output of ffmpeg in seconds for compression progress view
        /// </summary>
        /// <param name="wholeDuration"></param>
        /// <returns>a float representing the outputted value in seconds</returns>
        public static float DurationToSeconds(string wholeDuration)
        {
            

            // Example: "01:02:03" gives 3723. A part that fails to parse counts as 0, so a seconds
            // part of "25.40" would count as 0; callers cut to 8 characters to avoid this. Fewer
            // than three parts throws, and the outer catch returns 0. Text without ':' gives 0.
            var sec = 0;

            try 
            { 
                if (!string.IsNullOrEmpty(wholeDuration) && !string.IsNullOrWhiteSpace(wholeDuration))
                {               
                    int h = 0;
                    int m = 0;
                    int s = 0;

                    if (wholeDuration.Contains(":"))
                    {
                        string[] dur = wholeDuration.Split(':');

                        try
                        {
                            int.TryParse(dur[0], out h);
                            int.TryParse(dur[1], out m);
                            int.TryParse(dur[2], out s);
                        }

                        catch (FormatException fe)
                        {
                            int.TryParse(dur[0], out h);
                            int.TryParse(dur[1], out m);
                            int.TryParse(dur[2], out s);

                            AbSettings.G.log("Those strings caused the exception: " + dur[0] + dur[1] + dur[2] + "exception string: " + fe);
                        }
                        sec = s + (m * 60) + (h * 3600);
                        return sec;
                    }

                    else
                    {
                        sec = 0;
                        return sec;
                    }
                }
            }
            catch(Exception ex)
            {
                AbSettings.G.log("error when transforming duration string to seconds! " + ex);
            }


            return sec;
        }



        /// <summary>
        /// Sets the new filepath for the compressed video, which lands in the static directory CurrentVideoDirectory.
        /// The file is going to the same target format as the source file.
        /// After reduction the filesize,, the filename gets the value in percentage attached.
        /// E.g. exampleVideo.mp4 into exampleVideo_75.
        /// 
        /// </summary>
        /// <param name="originFilepath"></param>
        /// <param name="compressionDegree"></param>
        private string SetTargetPath(string originFilepath, string compressionDegree)
        {
            string path = null;            
            string name = null;
            string sFileName = Path.GetFileNameWithoutExtension(originFilepath);
            string sFileExtension = Path.GetExtension(originFilepath);

            // .m4v is written as .mp4. The extension tells ffmpeg which container to write.
            if (sFileExtension.ToLower().Equals(".m4v"))
                sFileExtension = ".mp4";

            // Example: clip.mp4 at 50 gives clip_50.mp4. A null degree gives clip_.
            name = String.Format("{0}{1}{2}", sFileName, "_", compressionDegree ?? "");         

            if (!Directory.Exists(C.CurrentVideoDirectory))
            {
                Directory.CreateDirectory(C.CurrentVideoDirectory);
            }
            // Because ffmpeg runs with -y, a clashing name gets "_dup_" and a random number from 0
            // to 999, to keep earlier results from being overwritten. The comparison ignores
            // extensions and is case-sensitive.
            if (Directory.GetFiles(C.CurrentVideoDirectory).Length == 0 )
            {
                path = Path.Combine(C.CurrentVideoDirectory ,
                                    name  + sFileExtension);
            }
            else
            { 
                string[] files = Directory.GetFiles(C.CurrentVideoDirectory);
                foreach (var file in files)
                {
                    if (Path.GetFileNameWithoutExtension(file).Equals(name))
                    {
                         name = String.Format("{0}{1}", name, "_dup_" + RandemGen.Next(0, 1000));
                    }
                }

                path = Path.Combine(C.CurrentVideoDirectory, name  + sFileExtension);
            }

            return path;
        }
            // End of method SetTargetPath
     

        /// <summary>
        /// This reduce method is to reduce the parameter of the origin value by a compression degree.
        /// </summary>
        /// <param name="compressionDegree">Is the deepness of reduction</param>
        /// <param name="originValue">The original value, which is going to be compressed.</param>
        /// <returns>A compressed value of the original value.</returns>
        private string ReduceParameter(string compressionDegree, string originValue)
        {
            string returnValue = null;
            double originV = Convert.ToDouble(originValue);
            double compDeg = Convert.ToDouble(compressionDegree) / 100;
            if (compDeg == 1)
                compDeg = 0.9;
            double newValue = originV - (originV * compDeg);

            returnValue = newValue > 0 ? newValue.ToString(CultureInfo.InvariantCulture) : originValue.ToString(CultureInfo.InvariantCulture);

            return returnValue;
        }
    }
}
