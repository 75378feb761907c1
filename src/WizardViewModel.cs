namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using Lantevan.WinNcc.Installer.CommonControls.Helpers;

    /// <summary>
    /// Базовая модель визарда
    /// </summary>
    public class WizardViewModel : DialogViewModelBase, IWeakEventListener
    {
        private DelegateCommand backCommand = new DelegateCommand();

        private DelegateCommand cancelCommand = new DelegateCommand();

        private object context;

        private IWizardPageViewModel currentPage;

        private IDialogService dialogService = new DialogService();

        private DelegateCommand nextCommand = new DelegateCommand();

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardViewModel"/> class.
        /// </summary>
        /// <param name="firstPage">
        /// The first page.
        /// </param>
        public WizardViewModel(IWizardPageViewModel firstPage)
        {
            // The wizard window has a fixed size; WizardWindow reads Size and CanResize when
            // shown.
            Size = new Size(600.0, 270.0);
            CanResize = false;
            CurrentPage = firstPage;
            DialogTitle = CurrentPage.DialogTitle;
            ShowCloseButton = false;
            ShowTitleIcon = false;
            InitializeCommands();
        }

        /// <summary>
        /// Gets the back command
        /// </summary>
        public DelegateCommand BackCommand
        {
            get
            {
                return this.backCommand;
            }
        }

        /// <summary>
        /// Gets the cancel command
        /// </summary>
        public DelegateCommand CancelCommand
        {
            get
            {
                return this.cancelCommand;
            }
        }

        /// <summary>
        /// Gets the cancel command name.
        /// </summary>
        public string CancelCommandName
        {
            get
            {
                return LocalizationHelper.GetString("Cancel");
            }
        }

        /// <summary>
        /// Gets the close string.
        /// </summary>
        public string CloseString
        {
            get
            {
                return LocalizationHelper.GetString("Close");
            }
        }

        /// <summary>
        /// Gets or sets the context
        /// </summary>
        public object Context
        {
            get
            {
                return this.context;
            }

            set
            {
                this.context = value;
                this.UpdatePageContext();
            }
        }

        /// <summary>
        /// Gets the current page
        /// </summary>
        public IWizardPageViewModel CurrentPage
        {
            get
            {
                return this.currentPage;
            }

            private set
            {
                this.currentPage = value;
                // Weak subscription, so previous pages are not kept alive by the wizard; listeners
                // on earlier pages are not removed.
                PropertyChangedEventManager
                    .AddListener(this.currentPage, this, string.Empty);
                this.UpdatePageContext();
                this.Notify("CurrentPage");
            }
        }

        /// <summary>
        /// Gets the next command
        /// </summary>
        public DelegateCommand NextCommand
        {
            get
            {
                return this.nextCommand;
            }
        }

        /// <summary>
        /// Gets the next command name.
        /// </summary>
        public string NextCommandName
        {
            get
            {
                return LocalizationHelper.GetString("Continue");
            }
        }

        /// <summary>
        /// The on culture changed.
        /// </summary>
        public void OnCultureChanged()
        {
            this.Notify("NextCommandName");
            this.Notify("CancelCommandName");
        }

        /// <summary>
        /// The receive weak event.
        /// </summary>
        /// <param name="managerType">The manager type.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                // Every property change of the current page is routed here; returning true tells
                // the manager the event was handled.
                this.OnPropertyChanged(this, (PropertyChangedEventArgs)e);
            }

            return true;
        }

        /// <summary>
        /// The initialize commands.
        /// </summary>
        private void InitializeCommands()
        {
            this.backCommand.ExecuteDelegate = 
                o =>
                    {
                        this.CurrentPage.BeforeMoveToPreviousPage();
                        this.CurrentPage = this.CurrentPage.PreviousPage;
                        // OnPageLoaded runs again on return, so page load logic must tolerate
                        // repeated calls.
                        this.CurrentPage.OnPageLoaded();
                    };
            this.nextCommand.ExecuteDelegate =
                o =>
                    {
                        if (!this.CurrentPage.Validate())
                        {
                            return;
                        }

                        // This call may set or change NextPage, so the check below must come after
                        // it.
                        this.CurrentPage.BeforeMoveToNextPage();
                        if (this.CurrentPage.NextPage != null)
                        {
                            // The back link is set at navigation time, so pages need not know
                            // their predecessor in advance.
                            this.CurrentPage.NextPage.PreviousPage = this.CurrentPage;
                            this.CurrentPage = this.CurrentPage.NextPage;
                            // Repeated after the setter's own update because the back link was set
                            // just before.
                            this.UpdatePageContext();
                            this.CurrentPage.OnPageLoaded();
                        }
                        else
                        {
                            // No next page means finishing: the wizard window closes with a
                            // positive result.
                            this.dialogService.SetDialogResultForWindow(this.DialogId, true);
                        }
                    };
            this.cancelCommand.ExecuteDelegate =
                o =>
                    {
                        if (this.CurrentPage.OnCancel())
                        {
                            this.dialogService.SetDialogResultForWindow(this.DialogId, false);
                        }
                    };
            // Back is enabled only when a previous page exists and the page allows it; Cancel
            // follows the page's AllowCancel.
            this.nextCommand.CanExecuteDelegate = o => this.CurrentPage.AllowNext;
            this.backCommand.CanExecuteDelegate = o => this.CurrentPage.PreviousPage != null && this.CurrentPage.AllowBack;
            this.cancelCommand.CanExecuteDelegate = o => this.CurrentPage.AllowCancel;
        }

        /// <summary>
        /// The on property changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var commandUpdateFields = new[] { "AllowNext", "HasError", "AllowCancel", "AllowBack" };

            if (e.PropertyName == "NextPage")
            {
                this.nextCommand.CanExecuteDelegate = (object o) => this.CurrentPage.AllowNext;
            }

            // An empty page title leaves the window title unchanged.
            if (e.PropertyName == "DialogTitle" && !string.IsNullOrEmpty(this.CurrentPage.DialogTitle))
            {
                this.DialogTitle = this.CurrentPage.DialogTitle;
            }

            if (commandUpdateFields.Contains(e.PropertyName))
            {
                // WPF re-queries CanExecute only on input, so a page change of these flags must
                // force a re-query.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Обновить контекст модели, в зависимости от способа его установки.
        /// </summary>
        private void UpdatePageContext()
        {
            if (this.CurrentPage != null)
            {
                this.CurrentPage.DialogId = this.DialogId;
                // A context set on the wizard wins; otherwise a page inherits its predecessor's
                // context.
                if (this.Context != null)
                {
                    this.CurrentPage.PageContext = this.Context;
                }
                else if (this.CurrentPage.PreviousPage != null && this.CurrentPage.PreviousPage.PageContext != null)
                {
                    this.CurrentPage.PageContext = this.CurrentPage.PreviousPage.PageContext;
                }
            }
        }
    }
}
