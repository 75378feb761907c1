/*
 * Removes the current user's RunOnce entry for the installer, if the RunOnce key exists, so setup
 * is not launched again at the next logon.
 */
using Microsoft.Win32;

namespace Lantevan.WinNcc.Installer.CommonControls
{
    public class RegistryManager : IRegistryManager
    {
        public void StopInstallerRunningWhenWindowsStarts()
        {
            var installerSubKey =
                Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce", true);

            if (installerSubKey != null)
            {
                installerSubKey.DeleteValue("WinNcc setup", false);
                installerSubKey.Dispose();
            }
        }
    }
}
