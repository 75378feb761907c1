using System.Windows.Controls;
using System.Windows;

namespace Lantevan.WinNcc.Installer.CommonControls
{
    /// <summary>
    /// Страница диалога.
    /// </summary>
    public interface IDialogPage
    {
        #region Properties

        /// <summary>
        /// Состояние готовности страницы.
        /// </summary>
        bool DataReady { get; set; }

        /// <summary>
        /// Описание страницы.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Контент страницы.
        /// </summary>
        UserControl PageContent { get; }

        /// <summary>
        /// Заголовок страницы.
        /// </summary>
        string PageTitle { get; set; }

        /// <summary>
        /// Сообщение о дополнительном состоянии страницы.
        /// </summary>
        string StatusString { get; set; }

        /// <summary>
        /// Шаблон сообщения о состоянии.
        /// </summary>
        DataTemplate StatusStringTemplate { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Загружает данные.
        /// </summary>
        void LoadData();

        /// <summary>
        /// Валидирует данные.
        /// </summary>
        /// <returns>Успех/неудача.</returns>
        bool Validate();

        #endregion
    }
}
