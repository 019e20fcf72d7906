/*
 * Shows a splash window on its own STA thread with its own dispatcher, so it stays responsive
 * while the main thread works. ShowPreloader starts that thread and blocks until the window
 * exists. CloseForm marshals the close onto the splash thread and clears the static reference,
 * which allows a later splash to be shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VideoCompressor.Utils;
using System.Threading;
using System.Windows.Threading;
using AbSettings;

namespace VideoCompressor.Controls.Forms
{
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window
    {
        public static SplashWindow WindowLoading { get; private set; }
        public static Thread mThread;

        public SplashWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the splash on the calling thread; ShowPreloader does not use this.
        /// </summary>
        private static void ShowForm()
        {
            WindowLoading = new SplashWindow();
            WindowLoading.Show();
        }
        public static void CloseForm()
        {
            if (WindowLoading == null)
            {
                return;
            }
            // The splash belongs to its own thread, so that thread closes it.
            WindowLoading.Dispatcher.Invoke(WindowLoading.Close);
            WindowLoading = null;
        }

        public static void ShowPreloader()
        {
            // Calling ShowPreloader again while a splash is open does nothing.
            if (WindowLoading != null)
            {
                return;
            }

            mThread = new Thread(new ThreadStart(() =>
            {
                // Installing a dispatcher context makes awaited continuations on this thread run
                // through its own dispatcher.
                System.Threading.SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));
                WindowLoading = new SplashWindow();
                // Closing the splash shuts down this dispatcher, so Dispatcher.Run returns and the
                // thread ends.
                WindowLoading.Closed += (s, e) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                WindowLoading.Show();
                Dispatcher.Run();
            }));

            // WPF windows need a single-threaded apartment. The caller waits until the splash
            // exists, so that CloseForm finds it.
            mThread.SetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the process alive once the main threads
            // finish.
            mThread.IsBackground = true;
            mThread.Start();
            // Polls every 10 ms; the IsAlive check ends the wait if the thread dies before
            // creating the window.
            while (WindowLoading == null && mThread.IsAlive)
                Thread.Sleep(10);
        }
    }
}
