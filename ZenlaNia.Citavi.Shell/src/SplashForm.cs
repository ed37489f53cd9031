using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Resources;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;


namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Displays a simple splash window while the application starts.
    /// </summary>
    internal partial class SplashForm : FormBase
    {
        protected override void OnLoad(EventArgs e)
        {
            mainProgressBar.BackColor = KnownColors.DarkDarkBlue;
            startLabel.Text = ControlTexts.SplashForm_startLabel;


            // This is captured in OnLoad, on the UI thread, before the timer can start the boot.
            Environment.WindowsFormsSynchronizationContext = System.Threading.SynchronizationContext.Current as WindowsFormsSynchronizationContext;
            base.OnLoad(e);
        }

        /// <summary>
        /// Gets or sets the splash instance.
        /// </summary>
        /// <value>
        /// The splash instance.
        /// </value>
        internal static SplashForm Instance { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        internal SplashForm()
        {
            InitializeComponent();
        }

        #region Methods
        /// <summary>
        /// This method starts the main application.
        /// </summary>
        private async Task Boot()
        {
            // Progress is created on the UI thread, so this handler runs there and may set the
            // bar's Value.
            var progress = new Progress<PercentageAndTextProgressInfo>( value => 
            {
                mainProgressBar.Value = value.Percentage;
            });


            await Bootstrapper.BootAsync(System.Threading.CancellationToken.None, progress);
        }

        private async void loadTimer_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first so the boot runs only once, after the form has shown.
            loadTimer.Enabled = false;
            await Boot();
        }
        #endregion
    }
}
