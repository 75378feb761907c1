namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System;
    using System.Windows;
    using System.Windows.Threading;

    using Lantevan.WinNcc.Installer.CommonControls.Helpers;

    /// <summary>
    /// The progress viewmodel.
    /// </summary>
    public class ProgressViewModel : WizardPageViewModel
    {
        #region Fields

        /// <summary>
        /// The dispatcher.
        /// </summary>
        private readonly Dispatcher dispatcher;

        /// <summary>
        /// The current package name.
        /// </summary>
        private string currentPackageName;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressViewModel"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        public ProgressViewModel(InstallationContext context)
        {
            // Captured on the creating UI thread so the background installation can marshal
            // property updates back to it.
            this.dispatcher = Dispatcher.CurrentDispatcher;

            this.ViewModelTemplate = "ProgressTemplate";
            this.Context = context;

            this.DialogTitle = this.Context.ApplicationTitle;
            this.AllowNext = false;
            // Next and Cancel stay disabled during installation; the window is closed from
            // CloseApplication.
            this.AllowCancel = false;
          }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the context.
        /// </summary>
        public InstallationContext Context { get; private set; }

        /// <summary>
        /// Gets or sets the current package name.
        /// </summary>
        public string CurrentPackageName
        {
            get
            {
                return this.currentPackageName;
            }

            set
            {
                this.currentPackageName = value;
                this.Notify("CurrentPackageName");
            }
        }

        /// <summary>
        /// Gets the progress description.
        /// </summary>
        public string ProgressDescription
        {
            get
            {
                return LocalizationHelper.GetString("ProgressDescription");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The on page loaded protected.
        /// </summary>
        protected override void OnPageLoadedProtected()
        {
            Action action = this.InstallRequiredComponents;
            // Runs the installation on a thread-pool thread; the callback closes the window
            // however the installation ended, including after an error message.
            action.BeginInvoke(this.CloseApplication, action);
        }

        #endregion

        /// <summary>
        /// Закрыть приложение
        /// </summary>
        /// <param name="ar">IAsyncResult</param>
        private void CloseApplication(IAsyncResult ar)
        {
            // An exception of the installation is shown, and the window then closes with a
            // negative result.
            var result = true;
            try
            {
                ((Action)ar.AsyncState).EndInvoke(ar);
            }
            catch (Exception e)
            {
                result = false;
                this.dispatcher.Invoke(new Action(() => MessageBox.Show(e.Message, this.DialogTitle, MessageBoxButton.OK, MessageBoxImage.Hand)));
            }

            // Invoked on the captured dispatcher because the callback runs on the worker thread.
            this.dispatcher.Invoke(new Action(() => this.DialogService.SetDialogResultForWindow(this.DialogId, result)));
        }

        /// <summary>
        /// Установить необходимые компоненты.
        /// </summary>
        private void InstallRequiredComponents()
        {
            // Each step sets the name shown before calling the blocking installer, so the page
            // shows what is being installed.
            this.dispatcher.Invoke(new Action(() => this.CurrentPackageName = ".Net Framework 4.6.2"));
            var success = InstallationExecutor.InstallNetFramework();
            if (!success)
            {
                this.dispatcher.Invoke(new Action(() => MessageBox.Show(LocalizationHelper.GetString("ErrorWhileInstallingFramework"), this.DialogTitle, MessageBoxButton.OK, MessageBoxImage.Hand)));
                // A failed step stops the chain, so later components and the main installer are
                // not started.
                return;
            }

            this.dispatcher.Invoke(new Action(() => this.CurrentPackageName = "Visual C++ Redistributables 2010"));
            success = InstallationExecutor.InstallRedist();
            if (!success)
            {
                this.dispatcher.Invoke(new Action(() => MessageBox.Show(LocalizationHelper.GetString("ErrorWhileInstallingRedist"), this.DialogTitle, MessageBoxButton.OK, MessageBoxImage.Hand)));
                return;
            }

            // Called on the worker thread only after both components succeeded.
            InstallationExecutor.InstallNcc(this.Context.InstallationType, this.Context.CurrentCulture.LCID);
        }
    }
}
