namespace Lantevan.WinNcc.Installer.Launcher
{
    using System;
    using System.Windows;
    using Lantevan.WinNcc.Installer.CommonControls;

    /// <summary>
    /// The setup launcher: shows the setup wizard for the client, or for the server when the first
    /// argument is "server".
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The entry point.
        /// </summary>
        /// <param name="args">The arguments.</param>
        [STAThread]
        public static void Main(string[] args)
        {
            // DialogService and CommonDialog read Application.Current.
            new Application();
            var context = new InstallationContext(
                args.Length > 0 && args[0] == "server" ? InstallationType.Server : InstallationType.Client);
            var wizard = new WizardViewModel(new LanguagesViewModel(context, new RegistryManager()));
            context.CultureChanged += (sender, e) => wizard.OnCultureChanged();
            new DialogService().ShowWizard(wizard);
        }
    }
}
