using System;

namespace Lantevan.WinNcc.Installer.CommonControls
{
    /// <summary>
    /// Доступ к методам управления окном.
    /// </summary>
    public interface IWinNccWindow
    {
        /// <summary>
        /// Идентификатор окна.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// Активно ли окно.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Закрыть окно.
        /// </summary>
        void Close();

        /// <summary>
        /// Записать результат диалога.
        /// </summary>
        /// <param name="result">Результат.</param>
        void SetDialogResult(bool? result);
    }
}
