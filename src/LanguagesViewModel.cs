namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System.Globalization;
    using System.Windows;
    using Lantevan.WinNcc.Installer.CommonControls.Helpers;

    /// <summary>
    /// Class LanguagesViewModel. Стартовый экран
    /// </summary>
    public class LanguagesViewModel : WizardPageViewModel
    {
        /// <summary>
        /// Менеджер реестра.
        /// </summary>
        private readonly IRegistryManager registryManager;

        /// <summary>
        /// Selected language.
        /// </summary>
        private CultureInfo selectedLanguage;

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguagesViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="registryManager">The registry manager.</param>
        public LanguagesViewModel(InstallationContext context, IRegistryManager registryManager)
        {
            this.Context = context;
            this.SelectedLanguage = this.Context.CurrentCulture;
            this.ViewModelTemplate = "LanguageSelectionTemplate";
            this.DialogTitle = context.ApplicationTitle;
            this.Description = context.Description;
            this.registryManager = registryManager;
        }

        /// <summary>
        /// Gets the context.
        /// </summary>
        public InstallationContext Context { get; private set; }

        /// <summary>
        /// Gets or sets the selected language.
        /// </summary>
        public CultureInfo SelectedLanguage
        {
            get
            {
                return this.selectedLanguage;
            }
            
            set
            {
                this.selectedLanguage = value;
                this.Notify("SelectedLanguage");
            }
        }

        /// <summary>
        /// The before move to next page.
        /// </summary>
        public override void BeforeMoveToNextPage()
        {
            // Runs before anything else so the auto-start entry is removed even if the installer
            // is then not found.
            this.registryManager.StopInstallerRunningWhenWindowsStarts();
            // The culture is saved before the installer lookup because the lookup uses the LCID of
            // the chosen culture.
            this.Context.SetDefaultCulture(this.SelectedLanguage, true);
            if (!InstallationExecutor.NccInstallerExists(this.Context.InstallationType, this.Context.CurrentCulture.LCID))
            {
                MessageBox.Show(
                    LocalizationHelper.GetString("NccInstallerNotFound"),
                    this.DialogTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);

                // NextPage stays null, so the wizard treats this page as last and closes with a
                // positive result.
                return;
            }

            if (InstallationExecutor.IsDotNetFrameworkInstalled() && InstallationExecutor.IsRedistInstalled())
            {
                // With all components present the installer is started here and the wizard closes,
                // since NextPage remains null.
                InstallationExecutor.InstallNcc(this.Context.InstallationType, this.Context.CurrentCulture.LCID);
            }
            else
            {
                this.NextPage = new InstallAdditionalComponentsViewModel(this.Context);
            }
        }
    }
}
