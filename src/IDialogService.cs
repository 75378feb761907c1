using System;
using System.Windows;

namespace Lantevan.WinNcc.Installer.CommonControls
{
    /// <summary>
    /// Сервис диалогов.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Закрывает выбранный мастер.
        /// </summary>
        void CloseActiveWizard();

        /// <summary>
        /// Создаёт диалог, предоставляющий указанную модель.
        /// </summary>
        /// <param name="model">Модель.</param>
        /// <returns>Окно.</returns>
        IDialog CreateDialog(DialogPageViewModel model);

        /// <summary>
        /// Ищет в текущем домене приложения окно диалога по коду.
        /// </summary>
        /// <param name="windowCookie">Код окна.</param>
        /// <returns>Ссылка/Null.</returns>
        IDialog FindWindow(string windowCookie);

        /// <summary>
        /// Возвращает активное окно.
        /// </summary>
        /// <returns>Ссылка/Null.</returns>
        Window GetActiveWindow();

        /// <summary>
        /// Задаёт результат выбора окна.
        /// </summary>
        /// <param name="windowId">Идентификатор окна.</param>
        /// <param name="dialogResult">Результат выбора.</param>
        void SetDialogResultForWindow(Guid windowId, bool? dialogResult);

        /// <summary>
        /// Отображает окно в режиме диалога.
        /// </summary>
        /// <param name="model">ViewModel мастера.</param>
        /// <returns>Результат диалога.</returns>
        bool? ShowDialog(DialogPageViewModel model);

        /// <summary>
        /// Отображает окно с указанной моделью.
        /// </summary>
        /// <param name="model">ViewModel.</param>
        /// <returns>Результат диалога.</returns>
        bool? ShowDialog(BaseViewModel model);

        /// <summary>
        /// Выводит сообщение в окне с текстовым сообщением и возвращает результат.
        /// </summary>
        /// <param name="message">Текст сообщения.</param>
        /// <param name="caption">Заголовок окна.</param>
        /// <param name="buttons">Кнопки диалога сообщений.</param>
        /// <returns>Результат выбора.</returns>
        bool? ShowMessageBox(string message, string caption, MessageBoxButton buttons = MessageBoxButton.OK);

        /// <summary>
        /// Отображает окно в немодальном режиме.
        /// </summary>
        /// <param name="model">ViewModel.</param>
        void ShowWindow(DialogPageViewModel model);

        /// <summary>
        /// Отображает окно с указанной моделью.
        /// </summary>
        /// <param name="model">ViewModel.</param>
        /// <param name="windowCookie">Код окна.</param>
        void ShowWindow(BaseViewModel model, string windowCookie);

        /// <summary>
        /// Отображает окно мастера.
        /// </summary>
        /// <param name="model">ViewModel мастера.</param>
        /// <returns>Результат диалога.</returns>
        bool? ShowWizard(WizardViewModel model);
    }
}
