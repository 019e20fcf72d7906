/*
 * Backs the main window's two commands: adding a video, which hands off to
 * MainHandler.AddNewVideo, and compressing, which builds a new Compressor and runs
 * CompressVideoFile. Compression is offered only while MainView.VideoPanelCont holds at least one
 * panel and C.IsCompressing is false. Any exception from compressing is caught and logged, not
 * rethrown.
 */
namespace VideoCompressor.ViewModel
{
    using VideoCompressor.Controls;
    using VideoCompressor.Handler;
    using VideoCompressor.Utils;
    using AbSettings;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Controls.Forms;

    class MainViewModel : ViewModelBase
    {
       private ICommand _addVideoCommand;
       private ICommand _compressVideoCommand;
       /// <summary>
       /// Built once per instance from G.S.AppVersion and G.S.Year; the read-only Version property
       /// returns it unchanged.
       /// </summary>
       private string _version = string.Format("{0} {1} {2}", "Version: ", G.S.AppVersion, G.S.Year);

       public MainViewModel()
        {
                                           
        }

       public string Version
       {
           get { return _version; }
       }

       #region AddButtonCommand

       public ICommand AddVideoCommand
       {
            get
            {
                if (_addVideoCommand == null)
                {
                    // Created lazily on the first get and reused afterwards; CanExecuteAdd always
                    // returns true, so adding is never disabled.
                    _addVideoCommand = new RelayCommand(param => this.Add(param), param => CanExecuteAdd(param));
                }
                return _addVideoCommand;

            }
       }

       public void Add(object o)
       {
            MainHandler.AddNewVideo();
       }

       private bool CanExecuteAdd(object o)
       {
            return true;
       }
       #endregion //AddButtonCommand

       #region CompressButtonCommand

       public ICommand CompressVideoCommand
       {
           get
           {
               if (_compressVideoCommand == null)
               {
                   _compressVideoCommand = new RelayCommand(param => this.CompressVideo(param), param => CanCompress(param)); 
               }

               return _compressVideoCommand;
           }
       }

       private bool CanCompress(object o)
       {
           // Both conditions are read live on each call, e.g. one panel and no running compression
           // gives true, while zero panels or C.IsCompressing set gives false.
           return MainView.VideoPanelCont.Children.Count >= 1 && !C.IsCompressing;
       }

       public void CompressVideo (object o)
       {
           try
           {
               Compressor compressor = new Compressor();
               compressor.CompressVideoFile();
           }
           catch
           {
               G.log("cannot compress this video file!");
           }
       }
       #endregion //CompressButtonCommand
    }
}
