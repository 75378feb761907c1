namespace Lantevan.WinNcc.Installer.CommonControls
{
    using Lantevan.WinNcc.Installer.CommonControls.Helpers;

    /// <summary>
    /// The InstallAdditionalComponentsViewModel view model.
    /// </summary>
    public class InstallAdditionalComponentsViewModel : WizardPageViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstallAdditionalComponentsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public InstallAdditionalComponentsViewModel(InstallationContext context)
        {
            // The next page is fixed to the progress page, which installs the missing components.
            this.ViewModelTemplate = "InstallAdditionalComponentsTemplate";
            this.NextPage = new ProgressViewModel(context);
            this.DialogTitle = context.ApplicationTitle;
            this.Context = context;
        }
        
        /// <summary>
        /// Gets the additional components description.
        /// </summary>
        public string AdditionalComponentsDescription
        {
            get
            {
                return LocalizationHelper.GetString("AdditionalComponentsDescription");
            }
        }

        /// <summary>
        /// Gets the context.
        /// </summary>
        public InstallationContext Context { get; private set; }
    }
}
