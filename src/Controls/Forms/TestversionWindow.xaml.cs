using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AbGui;
using VideoCompressor.Utils;

namespace VideoCompressor.Controls.Forms
{
    public partial class TestversionWindow
    {
        #region public Vars

        public TestversionWindow Handle { get; set; }

        public TextBlock ActualResttime;
        public TextBlock ActualVersionHint;
        public Button UpgradeBtn;
        public TextBlock NoUpgradeLnk;

        #endregion

        #region private Vars

        // Links für den Kauf der Vollversion
        private readonly string BuyLink_de = "http://shop-de.example/index?add=1058,15";
        private readonly string BuyLink_en = "https://shop.example/index.php?add=1059,1015";

        internal bool IsExpired = false;

        #endregion

        #region Constructor

        public TestversionWindow()
        {
            InitializeComponent();
            Header.MouseLeftButtonDown += OnMoveWindow;

            Handle = this;
            ActualResttime = Resttime;
            ActualVersionHint = TestVersionHint;
            UpgradeBtn = Upgrade;
            NoUpgradeLnk = NoUpgrade;

            // Must run after InitializeComponent and the field assignments, since it writes to the
            // named TextBlocks.
            SetResttime();
        }

        #endregion

        #region Events

        /// <summary>
        ///     Es wird der Dialog verschoben
        /// </summary>
        /// <param name="sender">window object</param>
        /// <param name="e">move parameter</param>
        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws unless the left button is down, so the press is checked again
                // here; Handled stops the event bubbling further.
                if (Handle.WindowState == WindowState.Normal &&
                    Handle.IsActive &&
                    e.LeftButton == MouseButtonState.Pressed)
                {
                    Handle.DragMove();
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("DragMoveFail" + ex);
            }
        }

        /// <summary>
        ///     Cursor soll sich im Dialog auf die Hand ändern
        /// </summary>
        /// <param name="sender">sender hoverd object</param>
        /// <param name="e">Event parameter</param>
        private void OnChangeCursor(object sender, MouseEventArgs e)
        {
            if (sender != null)
                Cursor = Cursors.Hand;
        }

        /// <summary>
        ///     Cursor soll sich im Dialog auf normalen zurück ändern
        /// </summary>
        /// <param name="sender">sender hoverd object</param>
        /// <param name="e">Event parameter</param>
        private void OnChangeBackCursor(object sender, MouseEventArgs e)
        {
            if (sender != null)
                Cursor = Cursors.Arrow;
        }

        /// <summary>
        ///     Fenster wird bei KLick geschlossen
        /// </summary>
        /// <param name="sender">window object</param>
        /// <param name="e">move parameter</param>
        private void OnCloseWindow(object sender, MouseButtonEventArgs e)
        {
            Handle.Close();
            // Only an expired trial ends the application; otherwise closing just dismisses the
            // window.
            if (IsExpired)
                Application.Current.Shutdown();
        }

        #endregion

        #region private Methods

        /// <summary>
        ///     Berechnung der verbleibenden Test-Resttage.
        /// </summary>
        private void SetResttime()
        {
            // Days counts whole elapsed days, rounded down: 12 days 23 hours gives 12, shown as 18
            // remaining.
            DateTime UtcDateTimeNow = DateTime.Now;
            DateTime UtcDateTimeFirstInstall = AbSettings.G.FirstInstallDateTime;
            TimeSpan DateDifference = UtcDateTimeNow.Subtract(UtcDateTimeFirstInstall);


            // The trial expires after day 30, and also when the first start lies a day or more
            // ahead of the clock; on day 30 itself the second branch shows 0 but keeps the trial
            // active.
            if (DateDifference.Days > 30 || DateDifference.Days < 0)
            {
                ActualResttime.Text = " 0";
                ActualVersionHint.Text = VideoCompressor.Utils.Language.Instance.VersionExpiredHint;
                IsExpired = true;
            }
            // A first start less than a day ahead of the clock counts as day 0.
            if (DateDifference.Days >= 0 && DateDifference.Days <= 30)
            {
                ActualResttime.Text = (30 - DateDifference.Days).ToString(CultureInfo.InvariantCulture);
                IsExpired = false;
            }
        }

        /// <summary>
        ///     Öffnet den Shop zum erwerb der Vollversion in Abhängigkeit der eingestellten Sprache
        /// </summary>
        private void OnFullUpgrade(object sender, RoutedEventArgs e)
        {
            // German users get the German shop; everyone else, or German users when that link is
            // empty, gets the English one.
            if (VideoCompressor.Utils.Language.Instance.IsGerman() && !string.IsNullOrEmpty(BuyLink_de))
            {
                Helper.CreateProcess(BuyLink_de);

            }
            else if (!string.IsNullOrEmpty(BuyLink_en))
            {
                Helper.CreateProcess(BuyLink_en);
            }
            Handle.Close();
        }

        #region Changecursor

        private void ChangeCursor(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void ChangeCursorBack(object sender, MouseEventArgs e)
        {
            // Resets only a hand cursor, so any other cursor set meanwhile is left alone.
            if (Cursor == Cursors.Hand)
                Cursor = Cursors.Arrow;
        }

        #endregion
        #endregion
    }
}
