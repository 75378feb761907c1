/*
 * Installs prerequisites and the client or server package from files next to the launcher.
 * InstallNetFramework and InstallRedist share InstallComponent: if the component is already
 * detected, it returns at once. Otherwise it runs the bundled installer, waits for it, and then
 * checks again. Detection reads the registry: the framework by its Release value, and the
 * redistributable by product codes under the Uninstall keys. InstallNcc builds a path from the
 * LCID's language and the process bitness, then starts msiexec elevated with a verbose log and
 * does not wait for it to finish.
 */
namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;

    using Microsoft.Win32;

    /// <summary>
    /// The installation executor.
    /// </summary>
    public static class InstallationExecutor
    {
        #region Static Fields

        /// <summary>
        /// Maps a two-letter language to the subfolder that holds that language's installer; only
        /// de, en and ru are present.
        /// </summary>
        private static readonly System.Collections.Generic.IDictionary<string, string> cultureMappings;

        private static readonly string NetFrameworkFile;

        private static readonly int NetFrameworkRequiredVersion;

        private static readonly string VsRedistFile;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Инициализирует статические свойства класса <see cref="InstallationExecutor" />.
        /// </summary>
        static InstallationExecutor()
        {
            cultureMappings = new System.Collections.Generic.Dictionary<string, string>();
            NetFrameworkFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DotNetFX462", "dotnet.exe");
            // This is the lowest Release value that IsDotNetFrameworkInstalled accepts.
            NetFrameworkRequiredVersion = 394802;
            // Resolved against the launcher's base directory, like NetFrameworkFile, so neither
            // depends on the process working directory.
            VsRedistFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Visual C++ 2010 Redistributable Package", "vcredist_x86.exe");

            cultureMappings["de"] = "de-de";
            cultureMappings["en"] = "en-us";
            cultureMappings["ru"] = "ru-ru";
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The install ncc.
        /// </summary>
        /// <param name="installationType">
        /// The installation type.
        /// </param>
        /// <param name="lcid">
        /// The lcid.
        /// </param>
        public static void InstallNcc(InstallationType installationType, int lcid)
        {
            // If the installer file is missing, nothing is started and no error is reported.
            if (!NccInstallerExists(installationType, lcid))
            {
                return;
            }

            var process = new Process();
            var installerPath = GetInstallerPath(installationType, lcid);
            process.StartInfo.FileName = "msiexec";
            // Creates the temp log folder if it does not exist; the log name carries the
            // installation type and the start time to the minute.
            var directoryInfo = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ViPNet Administrator"));
            var currentDateTime = string.Format("{0:d-M-yyyy_HH-mm}", DateTime.Now);
            var logPath = Path.Combine(
                directoryInfo.FullName,
                installationType == InstallationType.Client
                    ? string.Format("logWinNccClient_{0}.txt", currentDateTime)
                    : string.Format("logWinNccServer_{0}.txt", currentDateTime));
            var log = " /l*v \"" + logPath + "\"";
            // msiexec gets /i with the quoted package path and /l*v with the quoted log path, so
            // paths that contain spaces stay intact.
            process.StartInfo.Arguments = string.Format(" /i {0} " + log, "\"" + installerPath + "\"");
            // The runas verb asks the shell to start msiexec elevated. Dispose then only releases
            // the process handle, and the installation keeps running after this method returns.
            process.StartInfo.Verb = "runas";
            process.Start();
            process.Dispose();
        }

        /// <summary>
        /// The install net framework.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public static bool InstallNetFramework()
        {
            return InstallComponent(NetFrameworkFile, () => IsDotNetFrameworkInstalled(), true);
        }

        /// <summary>
        /// The install redist.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public static bool InstallRedist()
        {
            return InstallComponent(VsRedistFile, () => IsRedistInstalled(), false);
        }

        /// <summary>
        /// The is dot net framework installed.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public static bool IsDotNetFrameworkInstalled()
        {
            try
            {
                // Any exception, including a missing v4\Full key or Release value, is caught and
                // reported as not installed.
                using (RegistryKey localKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, string.Empty))
                using (RegistryKey key = localKey.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    int releaseKey = (int)key.GetValue("Release");
                    if (releaseKey >= NetFrameworkRequiredVersion)
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// The is redist installed.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public static bool IsRedistInstalled()
        {
            // Visual C++ 2010 SP1 Redistributable Package (x86)
            const string VsRedist2010SP1 = "{F0C3E5D1-1ADE-321E-8167-68EF0DE699A5}";

            // Visual C++ 2010 Redistributable Package (x86) 
            const string VsRedist2010 = "{196BB40D-1578-3D01-B289-BEFC77A11A1E}";

            // Either of the two product codes counts as installed.
            return IsProductInstalled(VsRedist2010SP1) || IsProductInstalled(VsRedist2010);
        }

        /// <summary>
        /// The ncc installer exists.
        /// </summary>
        /// <param name="installationType">
        /// The installation type.
        /// </param>
        /// <param name="lcid">
        /// The lcid.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public static bool NccInstallerExists(InstallationType installationType, int lcid)
        {
            string installerPath = GetInstallerPath(installationType, lcid);
            return File.Exists(installerPath);
        }

        #endregion

        #region Methods

        private static string GetInstallerPath(InstallationType installationType, int lcid)
        {
            // The LCID's two-letter language must be de, en or ru; any other language makes the
            // dictionary lookup throw. For example, a "de" culture with Client in a 64-bit process
            // gives base\de-de\WinNccClientInstaller_x64.msi.
            var cultureInfo = new CultureInfo(lcid);
            return Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                string.Format("{0}\\{1}", cultureMappings[cultureInfo.TwoLetterISOLanguageName], GetNccInstallerFileName(installationType)));
        }

        private static string GetNccInstallerFileName(InstallationType installationType)
        {
            string installerFileNameTemplate;
            switch (installationType)
            {
                case InstallationType.Client:
                    installerFileNameTemplate = "WinNccClientInstaller{0}.msi";
                    break;
                case InstallationType.Server:
                    installerFileNameTemplate = "WinNccServerInstaller{0}.msi";
                    break;
                default:
                    throw new ArgumentException("installationType");
            }

            // A 64-bit process selects the file with the _x64 suffix; a 32-bit process uses no
            // suffix.
            return string.Format(installerFileNameTemplate, Is64BitProcess() ? "_x64" : string.Empty);
        }

        private static bool InstallComponent(string fileName, Func<bool> checkExistence, bool quiet)
        {
            // An already installed component is reported as success without running anything.
            if (checkExistence())
            {
                return true;
            }

            if (!File.Exists(fileName))
            {
                return false;
            }

            // Only the framework installer is run with quiet, no-restart switches; the
            // redistributable gets no arguments.
            var arguments = quiet ? "/q /norestart" : string.Empty;
            var installer = Process.Start(fileName, arguments);
            installer.WaitForExit();
            // Either exit code 0 or 3010 counts as a successful run.
            var installationSuccess = installer.ExitCode == 0 || installer.ExitCode == 3010;
            installer.Dispose();

            // The component must also be detected after the run, so a successful exit alone is not
            // enough.
            return installationSuccess && checkExistence();
        }

        private static bool Is64BitProcess()
        {
            // Pointer size decides bitness: 4 bytes means 32-bit and 8 bytes means 64-bit.
            if (IntPtr.Size == 4)
            {
                return false;
            }

            if (IntPtr.Size == 8)
            {
                return true;
            }

            throw new InvalidOperationException();
        }

        private static bool IsProductExists(RegistryHive registryHive, string keyName, string productCode)
        {
            try
            {
                using (RegistryKey localKey = RegistryKey.OpenRemoteBaseKey(registryHive, string.Empty))
                using (RegistryKey key = localKey.OpenSubKey(keyName))
                {
                    foreach (var subKey in key.GetSubKeyNames())
                    {
                        // This is a substring match, so a subkey name that merely contains the
                        // braced product code also counts.
                        if (subKey.Contains(productCode))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        private static bool IsProductInstalled(string productCode)
        {
            const string installedProductsKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            // Checks the per-user Uninstall key first, then the machine key, then the 32-bit view
            // under Wow6432Node, and stops at the first match.
            if (IsProductExists(RegistryHive.CurrentUser, installedProductsKeyName, productCode))
            {
                return true;
            }

            if (IsProductExists(RegistryHive.LocalMachine, installedProductsKeyName, productCode))
            {
                return true;
            }

            return IsProductExists(
                RegistryHive.LocalMachine,
                @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall",
                productCode);
        }

        #endregion
    }
}
