/*
 * Lets a dragged file be added as a video. The constructor copies named view elements into static
 * fields so other code can reach them. Drag-enter offers a copy only when the video panel holds
 * exactly two children. Drop rechecks that count, creates the program directory if it is missing,
 * then hands the first dropped path to MainHandler.AddVideo.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.IO;
using VideoCompressor.Handler;

namespace VideoCompressor.Controls
{
    public partial class MainView
    {
        #region public Vars

        /// <summary>
        /// These are static, so each new MainView overwrites them with its own elements.
        /// </summary>
        public static StackPanel VideoPanelCont;
        public static Button AddButton;
        public static TextBlock AddButtonText;
        public static Button CompressButton;

        #endregion

        #region private Vars
        private static readonly string _programDir = C.ProgramDefaultDirectory;

        #endregion

        #region Constructor

        public MainView()
        {
            InitializeComponent();
            GetMainViewElements();
        }

        #endregion

        #region Events

        private void GetMainViewElements()
        {
            AddButton = AddBtn;
            AddButtonText = AddBtnText;
            CompressButton = CompressBtn;
            VideoPanelCont = VideoStack;
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && VideoPanelCont.Children.Count == 2)
                e.Effects = DragDropEffects.Copy;
            else
                e.Effects = DragDropEffects.None;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(_programDir))
                Directory.CreateDirectory(_programDir);

            if (VideoPanelCont.Children.Count == 2)
            {
                // Only the first path of a multi-file drop is used; the rest are ignored.
                string[] droppedVideos = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                // A file drop holds plain paths; the list gets the bare file name plus the full
                // path.
                string file = Path.GetFileName(droppedVideos[0]);

                MainHandler.AddVideo(file, droppedVideos[0]);
            }
        }

        #endregion
    }
}
