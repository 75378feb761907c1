namespace Lantevan.WinNcc.Installer.CommonControls
{
    /// <summary>
    /// Управление реестром.
    /// </summary>
    public interface IRegistryManager
    {
        /// <summary>
        /// Отменяет запуск установщика при запуске Windows.
        /// </summary>
        void StopInstallerRunningWhenWindowsStarts();
    }
}
