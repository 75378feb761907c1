/*
 * Tests share the thread UI culture and the saved registry values, so they run one at a time.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Lantevan.WinNcc.Installer.CommonControls.Tests
{
    using System.Reflection;
    using Lantevan.WinNcc.Installer.CommonControls.Helpers;
    using Microsoft.Win32;

    /// <summary>
    /// The registry key where <see cref="RegistryHelper"/> keeps the setup language, taken from the code.
    /// </summary>
    internal static class SavedLcid
    {
        /// <summary>
        /// The name of the registry value that holds the saved LCID.
        /// </summary>
        public const string ValueName = "InstallationCulture";

        public static RegistryKey OpenKey(InstallationType installationType)
        {
            // The private GetInstallationSubPath gives the subkey for an installation type, so the
            // tests use the same key as RegistryHelper.
            var path = (string)typeof(RegistryHelper)
                .GetMethod("GetInstallationSubPath", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { installationType });
            // Opens the key in the 32-bit view of HKEY_LOCAL_MACHINE, and CreateSubKey creates it
            // if it is missing.
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(path);
        }

        public static void Remove(InstallationType installationType)
        {
            using (var key = OpenKey(installationType))
            {
                // With false, DeleteValue does not throw when nothing is saved, so cleanup also
                // works after a test that saved nothing.
                key.DeleteValue(ValueName, false);
            }
        }
    }
}
