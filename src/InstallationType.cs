namespace Lantevan.WinNcc.Installer.CommonControls
{
    /// <summary>
    /// Тип установки.
    /// </summary>
    public enum InstallationType
    {
        /// <summary>
        /// Клиент.
        /// </summary>
        Client = 0,

        /// <summary>
        /// Сервер.
        /// </summary>
        Server = 1
    }
}
