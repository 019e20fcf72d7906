/*
 * Hosts the controls for one video and, once built, copies its slider, loader image, progress bar
 * and cancel button into static fields so that other code can reach them. Each new panel
 * overwrites those fields, so they refer to the most recently built panel. Moving the slider
 * builds a Compressor from the view model's metadata and the slider value, shows the estimated
 * output size, and warns when the value first rises above 50.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using AbFlexTrans;
using VideoCompressor.ViewModel;
using VideoCompressor.Utils;

namespace VideoCompressor.Controls
{
    /// <summary>
    /// Interaktionslogik für VideoPanel.xaml
    /// </summary>
    public partial class VideoPanel : UserControl
    {
        #region VARIABLES

        public static Slider CompressorSlider;
        public static Image LoaderBar;
        public static Button CancelCompressionButton;
        public static ProgressBar ProgressViewBar;
        public static Slider CompressionSlideBar;
        #endregion

        #region CTOR

        public VideoPanel()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, which creates the named elements copied here;
            // before that call they are null.
            GetVideopanelElements();

        }

        #endregion

        #region METHODS

        //Get elements which will add to mainview
        private void GetVideopanelElements()
        {
            CompressorSlider = CompressionSlider;
            LoaderBar = Loader;
            ProgressViewBar = ProgressView;
            CancelCompressionButton = CancelBtn;
            // CompressionSlider is stored twice, so CompressorSlider and CompressionSlideBar
            // always hold the same control.
            CompressionSlideBar = CompressionSlider;
        }

        #endregion

        #region EVENTHANDLER

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;

            if(slider != null)
            {
                // The DataContext is expected to be a VideopanelViewmodel; with no DataContext,
                // nothing is estimated.
                if (this.DataContext != null)
                {
                    VideopanelViewmodel panel = (VideopanelViewmodel)this.DataContext;
                    Dictionary<string, string> dic = panel.VideoMetadata;
                    Compressor compressor = new Compressor(dic, slider.Value, panel);
                    OutputSize.Text = "";
                    OutputSize.Text = compressor.EstimateOutputSize();

                    // Only crossing the threshold warns: 45 to 55 shows the box, while 55 to 60
                    // does not.
                    if (slider.Value > 50.0 && e.OldValue <= 50.0)
                    {
                        MessageBox.Show(VideoCompressor.Utils.Language.Instance.CompressionTooHigh, VideoCompressor.Utils.Language.Instance.CompressionTooHighHint);
                    }
                }
            }
        }

        #endregion
    }
}
