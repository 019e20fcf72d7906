namespace VideoCompressor
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using AbSettings;
    using Controls;
    using Properties;
    using Utils;

    /// <summary>
    /// The program's shared state. App.xaml creates one as the resource "static_C".
    /// </summary>
    public class C
    {
        #region Videos
        public static VideoPanel ActivVideoPanel { get; set; }
        public static List<string> AddedVideos = new List<string>();
        public static List<VideoPanel> AddedVideoViews = new List<VideoPanel>();
        public static bool IsCompressing { get; set; }

        /// <summary>
        /// The extensions of the open-file filter, lower case, without the dot.
        /// </summary>
        public static readonly string[] VideoExtensions =
        {
            "wmv", "avi", "flv", "fla", "swf", "mp4", "mov", "m4v", "f4v", "rm", "mpg", "mkv", "3gp", "mpeg", "ogg", "ogv", "mts",
            "qt", "wmx", "asf", "asx", "m1s", "mp2v", "m2v", "3gpp", "ts", "mvp", "vob", "mks", "vlc", "desc", "ts4", "vcp", "srf"
        };

        /// <summary>
        /// The output folder: the one chosen in the settings, else VideoCompressor under My Videos.
        /// </summary>
        public static string ProgramDefaultDirectory { get; set; } = G.Sk.GetEntry("ProgramDefaultDirectory")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), "VideoCompressor");
        #endregion

        #region Program
        public static Language L
        {
            get { return Language.Instance; }
        }

        internal static Settings S
        {
            get { return Settings.Default; }
        }

        public static string VersionInfo
        {
            get { return string.Format("{0} {1}", G.S.ApplicationTitle, G.S.AppVersion); }
        }
        #endregion
    }
}
