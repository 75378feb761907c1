namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using Lantevan.WinNcc.Installer.CommonControls.Helpers;

    /// <summary>
    /// The installation context.
    /// </summary>
    public class InstallationContext
    {
        /// <summary>
        /// The default culture name.
        /// </summary>
        private const string DefaultCultureName = "en";

        /// <summary>
        /// The ncc installers package ids.
        /// </summary>
        private readonly List<string> nccInstallersPackageIds = new List<string> { "WinNccClientInstaller.msi", "WinNccServerInstaller.msi" };
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InstallationContext"/> class.
        /// </summary>
        /// <param name="installationType">
        /// The installation type.
        /// </param>
        public InstallationContext(InstallationType installationType)
        {
            this.InstallationType = installationType;
            // The order of the names is the order of LanguagesList; the default name must be among
            // them for the fallback to be valid.
            this.InitCultures("ru", DefaultCultureName, "de");
        }
        
        /// <summary>
        /// The culture changed.
        /// </summary>
        public event EventHandler CultureChanged;
        
        /// <summary>
        /// Gets the application title.
        /// </summary>
        public string ApplicationTitle
        {
            get
            {
                return this.InstallationType == InstallationType.Client
                           ? LocalizationHelper.GetString("InstallingNccClient")
                           : LocalizationHelper.GetString("InstallingNccServer");
            }
        }

        /// <summary>
        /// Gets the current culture.
        /// </summary>
        public CultureInfo CurrentCulture { get; private set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description
        {
            get
            {
                return this.InstallationType == InstallationType.Client
                           ? LocalizationHelper.GetString("SelectLanguageForInstallationProgram")
                           : LocalizationHelper.GetString("SelectLanguageForProgram");
            }
        }

        /// <summary>
        /// Gets the installation type.
        /// </summary>
        public InstallationType InstallationType { get; private set; }

        /// <summary>
        /// Gets the languages list.
        /// </summary>
        public IList<CultureInfo> LanguagesList { get; private set; }

        /// <summary>
        /// Gets the ncc installers package ids.
        /// </summary>
        public IList<string> NccInstallersPackageIds
        {
            get
            {
                return this.nccInstallersPackageIds;
            }
        }

        /// <summary>
        /// The set default culture.
        /// </summary>
        /// <param name="cultureInfo">
        /// The culture info.
        /// </param>
        /// <param name="saveInRegistry">
        /// The save in registry.
        /// </param>
        public void SetDefaultCulture(CultureInfo cultureInfo, bool saveInRegistry)
        {
            // CurrentUICulture is set only on the calling thread, so localized strings read on
            // other threads may use another culture.
            this.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            if (saveInRegistry)
            {
                RegistryHelper.SetInstalledLcid(cultureInfo, this.InstallationType);
            }

            // Handlers see the new culture already applied, so re-reading localized strings gives
            // the new language.
            if (this.CultureChanged != null)
            {
                this.CultureChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The init cultures.
        /// </summary>
        /// <param name="cultures">
        /// The cultures.
        /// </param>
        private void InitCultures(params string[] cultures)
        {
            CultureInfo cultureInfo;
            this.LanguagesList = cultures.Select(item => new CultureInfo(item)).ToList();
            var installedLcid = RegistryHelper.GetInstalledLcid(this.InstallationType);
            // With no saved choice the system UI language is used, reduced to its two-letter
            // neutral culture.
            if (installedLcid == 0)
            {
                cultureInfo = new CultureInfo(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
            }
            else
            {
                cultureInfo = new CultureInfo(installedLcid);
            }

            // Languages are compared by two-letter code, so a saved LCID such as en-US matches the
            // neutral en entry.
            if (!this.LanguagesList.Any(x => x.TwoLetterISOLanguageName == cultureInfo.TwoLetterISOLanguageName))
            {
                cultureInfo = new CultureInfo(DefaultCultureName);
            }

            // The culture chosen at start-up is not saved, so the registry changes only on an
            // explicit user choice.
            this.SetDefaultCulture(cultureInfo, false);
        }
    }
}
