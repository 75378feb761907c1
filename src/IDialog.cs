using System;
using System.ComponentModel;
using System.Windows;

namespace Lantevan.WinNcc.Installer.CommonControls
{
    /// <summary>
    /// Диалог.
    /// </summary>
    public interface IDialog : IWinNccWindow
    {
        #region Events

        /// <summary>
        /// Возникает, когда окно закрывается.
        /// <para>Возникает ПОСЛЕ закрытия окна.</para>
        /// </summary>
        event EventHandler Closed;

        /// <summary>
        /// Возникает перед закрытием окна.
        /// <para>Можно отменить закрытие.</para>
        /// </summary>
        event CancelEventHandler Closing;

        /// <summary>
        /// Возникает после загрузки контента.
        /// </summary>
        event RoutedEventHandler Loaded;

        #endregion

        #region Properties

        /// <summary>
        /// Высота диалога.
        /// </summary>
        double Height { get; set; }

        /// <summary>
        /// Признак модального окна диалога.
        /// </summary>
        bool IsModal { get; }

        /// <summary>
        /// Расстояние от левого окна до окно родителя.
        /// </summary>
        double Left { get; set; }

        /// <summary>
        /// Возвращает родительское окно.
        /// </summary>
        Window Owner { get; }

        /// <summary>
        /// Расстояние от верхней части окна до верхней части родителя.
        /// </summary>
        double Top { get; set; }

        /// <summary>
        /// ViewModel диалога.
        /// </summary>
        BaseViewModel ViewModel { get; }

        /// <summary>
        /// Ширина диалога.
        /// </summary>
        double Width { get; set; }

        /// <summary>
        /// Состояние диалога.
        /// </summary>
        WindowState WindowState { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Закрывает окно, несмотря на то, что оно открыто в качестве модального или немодального окна.
        /// </summary>
        void Close();

        /// <summary>
        /// Отображает окно в качестве модального диалогового окна, предоставляющего указанную модель, и возвращает логическое значение true в том случае, если оно выбрано.
        /// </summary>
        /// <param name="model">Модель.</param>
        /// <returns>Логическое значение, указывающее, был ли результат диалогового окна true или false.</returns>
        bool? ShowDialog(DialogPageViewModel model);

        /// <summary>
        /// Отображает окно в качестве немодального диалогового окна, предоставляющего указанную модель.
        /// </summary>
        /// <param name="model">Модель.</param>
        void ShowWindow(DialogPageViewModel model);

        #endregion
    }
}
