namespace Lantevan.WinNcc.Installer.CommonControls.Helpers
{
    using System;
    using System.Globalization;
    using System.Security.Permissions;
    using Microsoft.Win32;

    /// <summary>
    /// Класс, предоставляющий методы для работы с реесстром.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// Ветка в реестре клиента.
        /// </summary>
        private const string ClientRegistryKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\ViPNet WinNcc Client";

        /// <summary>
        /// Ветка в реестре сервера.
        /// </summary>
        private const string ServerRegistryKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\ViPNet WinNcc Server";

        /// <summary>
        /// Получить LCID установленной культуры инсталлятора.
        /// Возвращает 0, если культура не определена.
        /// </summary>
        /// <returns>LCID установленной культуры</returns>
        [RegistryPermission(SecurityAction.Demand, Unrestricted = true)]
        public static int GetInstalledLcid(InstallationType installationType)
        {
            try
            {
                // The 32-bit registry view is used, so on 64-bit Windows the value is read from
                // the WOW6432Node branch.
                var localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                using (var ncctKey = localMachineKey.OpenSubKey(GetInstallationSubPath(installationType), false))
                {
                    // A missing key means no culture was saved, reported as 0.
                    if (ncctKey == null)
                    {
                        return 0;
                    }

                    // The LCID is stored as a string, hence the parse; a non-numeric value ends in
                    // the catch and also gives 0.
                    return int.Parse(ncctKey.GetValue("InstallationCulture", 0).ToString());
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Сохранить LCID установленной культуры в реестре.
        /// </summary>
        /// <param name="cultureInfo">Культура</param>
        /// <param name="installationType">Тип установки</param>
        [RegistryPermission(SecurityAction.Demand, Unrestricted = true)]
        public static void SetInstalledLcid(CultureInfo cultureInfo, InstallationType installationType)
        {
            try
            {
                // Must use the same 32-bit view as GetInstalledLcid, or the saved value is not
                // found on read.
                var localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                using (var ncctKey = localMachineKey.CreateSubKey(GetInstallationSubPath(installationType),
                    RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    // Stored as a decimal string, for example 1049, which GetInstalledLcid parses
                    // back.
                    ncctKey.SetValue("InstallationCulture", cultureInfo.LCID.ToString());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Получить путь во внутренниии настроек, соответствующей типу установки.
        /// </summary>
        /// <param name="installationType">Тип установки.</param>
        /// <returns>Путь во внутренниии настроек, соответствующей типу установки.</returns>
        private static string GetInstallationSubPath(InstallationType installationType)
        {
            switch (installationType)
            {
                case InstallationType.Client:
                    return ClientRegistryKey;
                case InstallationType.Server:
                    return ServerRegistryKey;
                default:
                    // Thrown for any value other than Client or Server; both public callers catch
                    // it and fall back silently.
                    throw new ArgumentException("installationType");
            }
        }
    }
}
