/*
 * Adds videos to the main view. AddNewVideo makes sure the program directory exists, lets the user
 * pick a file, and passes its short name and full path to AddVideo. AddVideo accepts a name only
 * if it has a listed video extension and is not already in C.AddedVideos. It then records the name
 * and builds a view model with a thumbnail path in the program directory. It wraps that model in a
 * VideoPanel that becomes the active panel, swaps the add button for the compress button, and puts
 * the panel on screen. Duplicate or non-video names get a localized message box instead.
 */
using System;
using System.Linq;
using VideoCompressor.Controls;
using VideoCompressor.Utils;
using VideoCompressor.ViewModel;
using System.Windows.Forms;
using System.IO;
using System.Windows;

namespace VideoCompressor.Handler
{
    class MainHandler
    {
        #region VARIABLES

        /// <summary>
        /// Read once when the class is first used, so later changes to C.ProgramDefaultDirectory
        /// are not seen here.
        /// </summary>
        static readonly string _programDir = C.ProgramDefaultDirectory;

        #endregion

        #region CTOR

        public MainHandler()
        {

        }

        #endregion


        #region METHODS

        public static void AddNewVideo()
        {
            try
            {
                if (!Directory.Exists(_programDir))
                {
                    Directory.CreateDirectory(_programDir);
                }
                var dialog = new OpenFileDialog();

                dialog.Filter = "Video files (*.wmv, *.avi, *.flv, *.fla, *.swf, *.mp4, *.mov, *.m4v, *.f4v, *.rm, *.mpg, *.mkv, *.3gp, *.mpeg, *.ogg, *.ogv, *.mts, *.qt, *.wmx, *.asf, *.asx, *.m1s, *.mp2v, *.m2v, *.3gpp, *.ts, *.mvp, *.vob, *.mks, *.vlc, *.desc, *.ts4, *.vcp, *.srf) |*.wmv; *.avi; *.flv; *.fla; *.swf; *.mp4; *.mov; *.m4v; *.f4v; *.rm; *.mpg; *.mkv; *.3gp; *.mpeg; *.ogg; *.ogv; *.mts; *.qt; *.wmx; *.asf;*.asx; *.m1s; *.mp2v; *.m2v; *.3gpp; *.ts; *.mvp; *.vob; *.mks; *.vlc; *.desc; *.ts4; *.vcp; *.srf|All Files (*.*)|*.*";
                var result = dialog.ShowDialog();
                var shortPath = dialog.SafeFileName;
                var path = dialog.FileName;

                // A cancelled dialog gives a result other than OK, so nothing is added.
                if (result == DialogResult.OK)
                {
                    AddVideo(shortPath, path);
                }
            }
            catch (FileNotFoundException ex)
            {
                // Only FileNotFoundException is caught here, and any other exception reaches the
                // caller.
                AbSettings.G.log("Add video failed!", "Video path not found", ex.ToString());
            }
        }

        public static void AddVideo(string filename, string filepath)
        {
            // Blank names match none of the three branches and add nothing. Duplicates are found
            // by file name alone, so clip.mp4 from two different folders counts as the same video.
            if (!string.IsNullOrWhiteSpace(filename) && !string.IsNullOrEmpty(filename) && IsVideoPath(filename) && !Exists(filename))
            {
                C.AddedVideos.Add(filename);

                // For example, clip.mp4 gives _programDir\clip.jpg. Files with the same base name
                // but different extensions share one thumbnail path.
                string thumbnailPath = _programDir + '\\' + ToJpgFileName(filename);

                var vm = new VideopanelViewmodel(filename, filepath, thumbnailPath);

                var videoPanelToAdd = new VideoPanel() { DataContext = vm };
                C.AddedVideoViews.Add(videoPanelToAdd);

                C.ActivVideoPanel = videoPanelToAdd;

                MainView.AddButton.Visibility = Visibility.Hidden;
                MainView.AddButtonText.Visibility = Visibility.Hidden;
                MainView.CompressButton.Visibility = Visibility.Visible;

                MainView.VideoPanelCont.Children.Add(videoPanelToAdd);
            }

            else if (!string.IsNullOrWhiteSpace(filename) && !string.IsNullOrEmpty(filename) && IsVideoPath(filename) && Exists(filename))
            {
                System.Windows.Forms.MessageBox.Show(VideoCompressor.Utils.Language.Instance.FileExists,VideoCompressor.Utils.Language.Instance.FileExistsHint, MessageBoxButtons.OK);
            }

            else if (!string.IsNullOrEmpty(filename) && !string.IsNullOrWhiteSpace(filename) && !IsVideoPath(filename))
            {
                System.Windows.Forms.MessageBox.Show(VideoCompressor.Utils.Language.Instance.NoVideo, VideoCompressor.Utils.Language.Instance.NoVideoHint, MessageBoxButtons.OK);
            }
            AbSettings.G.log(filepath + " was succesfully added to the videoviewpanel! at: " + DateTime.Now);
        }

        static bool Exists(string videoName)
        {
            bool exists = false;
            if (!C.AddedVideos.Capacity.Equals(null))
            {
                if (C.AddedVideos.Contains(videoName))
                {
                    exists = true;
                }
            }
            return exists;
        }

        static string ToJpgFileName(string videoName)
        {
            string withoutextension = Path.GetFileNameWithoutExtension(videoName);

            return withoutextension + ".jpg";
        }

        static bool IsVideoPath(string shortPath)
        {
            bool isOk = false;
            try
            {
                if (!string.IsNullOrEmpty(shortPath) && !string.IsNullOrWhiteSpace(shortPath))
                {
                    // For example, clip.MP4 gives .MP4, then MP4, which is lowercased to mp4 and
                    // compared exactly with each entry of C.VideoExtensions. Entries there must
                    // therefore be lowercase and have no dot. A name with no extension makes the
                    // index throw; the exception is caught below and the result stays false.
                    var videoextension = Path.GetExtension(shortPath).Split('.')[1];
                    foreach (var item in C.VideoExtensions)
                    {
                        if (videoextension.ToLower() == item)
                        {
                            isOk = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AbSettings.G.log(shortPath + " was not found or is incorrect" + ex);
            }
            return isOk;
        }


        #endregion
    }
}
