/*
 * Drives a VideoPlayer window's playback through five commands, each acting on the VideoPlayer
 * controls and their VideoElement. PlayVideo, PauseVideo and StopVideo switch the buttons' enabled
 * flags, and later CanExecute checks read those flags back, so whether play, pause or stop ran
 * last decides what is offered next. Every command also requires the non-empty Path given to the
 * constructor.
 */
using System;
using System.Windows;
using System.Windows.Input;
using AbSettings;
using VideoCompressor.Controls.Forms;

namespace VideoCompressor.ViewModel
{
    class VideoPlayerViewModel : ViewModelBase
    {
        #region Properties
        private string _path;

        public string Path
        {
            get
            {
                return _path;
            }
            // The setter raises no change notification; a null or empty Path makes every
            // CanExecute check below return false.
            set
            {
                _path = value;
            }
        }
        #endregion //Properties
        public VideoPlayerViewModel (string filepath)
        {
            Path = filepath;
        }

        #region Commands

        private ICommand _playVideoCommand;
        /// <summary>
        /// Play the choosen video
        /// </summary>
        public ICommand PlayVideoCommand
        {
            get
            {
                if (_playVideoCommand == null)
                {
                    // Created lazily on the first get, with the same instance returned afterwards;
                    // the other four command getters follow this pattern.
                    _playVideoCommand = new RelayCommand(param => this.PlayVideo(param),
                        param => CanPlay(param));
                }
                return _playVideoCommand;
            }
        }

        private bool CanPlay(object o)
        {
            // Checks only that Path is non-empty; the PlayBtn flag is not consulted here.
            return ! String.IsNullOrEmpty(Path);
        }

        public void PlayVideo(object o)
        {
            try
            {
                // The enabled flags encode the player state. While playing, Play is off and the
                // rest are on. CanPause, CanBack and CanForward depend on PlayBtn being disabled;
                // Stop follows its own enabled flag, so it stays usable after a pause.
                VideoPlayer.PauseBtn.IsEnabled = true;
                VideoPlayer.PlayBtn.IsEnabled = false;
                VideoPlayer.ForwardBtn.IsEnabled = true;
                VideoPlayer.StopBtn.IsEnabled = true;
                VideoPlayer.BackwardBtn.IsEnabled = true;
                
                VideoPlayer.BackgroundBorder.Background = null;
                VideoPlayer.VideoElement.Play();
            }
            catch (Exception e)
            {
                // Any exception is logged, not rethrown; flags already changed before the failure
                // are not rolled back.
                G.log(e + " could not be played");
            }
        }

        private ICommand _pauseVideoCommand;
        /// <summary>
        /// Pause the VideoPlayer
        /// </summary>
        public ICommand PauseVideoCommand
        {
            get
            {
                if (_pauseVideoCommand == null)
                {
                    _pauseVideoCommand = new RelayCommand(param => this.PauseVideo(param),
                        param => CanPause(param));
                }
                return _pauseVideoCommand;
            }
        }

        private bool CanPause(object o)
        {
            // PlayVideo disables PlayBtn and PauseVideo or StopVideo enable it again, so this is
            // true only between a play and the next pause or stop.
            return ! VideoPlayer.PlayBtn.IsEnabled && ! String.IsNullOrEmpty(Path);
        }

        public void PauseVideo(object o)
        {
            // After a pause Play and Stop are enabled and the rest disabled, so Pause, Back and
            // Forward stay unavailable until PlayVideo runs again.
            VideoPlayer.VideoElement.Pause();
            VideoPlayer.StopBtn.IsEnabled = true;
            VideoPlayer.PlayBtn.IsEnabled = true;
            VideoPlayer.ForwardBtn.IsEnabled = false;
            VideoPlayer.BackwardBtn.IsEnabled = false;
            VideoPlayer.PauseBtn.IsEnabled = false;
        }

        private ICommand _backVideoCommand;

        public ICommand BackVideoCommand
        {
            get
            {
                if (_backVideoCommand == null)
                {
                    _backVideoCommand = new RelayCommand(param => this.BackVideo(param),
                        param => CanBack(param));
                }

                return _backVideoCommand;
            }
        }

        private bool CanBack(object param)
        {
            return ! VideoPlayer.PlayBtn.IsEnabled && ! String.IsNullOrEmpty(Path);
        }

        public void BackVideo(object o)
        {
            // Moves the position 10 seconds back, e.g. 00:01:30 becomes 00:01:20; no lower bound
            // is applied here.
            VideoPlayer.VideoElement.Position = VideoPlayer.VideoElement.Position - TimeSpan.FromSeconds(10);
        }

        private ICommand _forwardVideoCommand;

        public ICommand ForwardVideoCommand
        {
            get
            {
                if (_forwardVideoCommand == null)
                {
                    _forwardVideoCommand = new RelayCommand(param => this.ForwardVideo(param),
                        param => CanForward(param));
                }

                return _forwardVideoCommand;
            }
        }

        private bool CanForward(object param)
        {
            return !VideoPlayer.PlayBtn.IsEnabled && !String.IsNullOrEmpty(Path);
        }

        public void ForwardVideo(object o)
        {
            // Moves 10 seconds ahead, e.g. 00:01:30 becomes 00:01:40; no check against the clip's
            // length is made here.
            VideoPlayer.VideoElement.Position = VideoPlayer.VideoElement.Position + TimeSpan.FromSeconds(10);
        }

        private ICommand _stopVideoCommand;

        public ICommand StopVideoCommand
        {
            get
            {
                if (_stopVideoCommand == null)
                {
                    _stopVideoCommand = new RelayCommand(param => this.StopVideo(param),
                        param => CanStop(param));
                }

                return _stopVideoCommand;
            }
        }

        private bool CanStop(object param)
        {
            // Needs only a non-empty Path; no playback flag is read.
            return ! String.IsNullOrEmpty(Path);
        }

        public void StopVideo(object o)
        {
            VideoPlayer.VideoElement.Stop();
            // After a stop only Play stays enabled: the other commands' CanExecute turns false,
            // and Stop is switched off by its flag.
            VideoPlayer.PauseBtn.IsEnabled = false;
            VideoPlayer.PlayBtn.IsEnabled = true;
            VideoPlayer.ForwardBtn.IsEnabled = false;
            VideoPlayer.BackwardBtn.IsEnabled = false;
            VideoPlayer.StopBtn.IsEnabled = false;
        }

        #endregion //Commands
    }

}
