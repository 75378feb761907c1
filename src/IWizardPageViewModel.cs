using System;
using System.ComponentModel;
using System.Windows.Media;

namespace Lantevan.WinNcc.Installer.CommonControls
{
    /// <summary>
    /// ViewModel страницы мастера.
    /// </summary>
    public interface IWizardPageViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Включить возврат на предыдущую страницу.
        /// </summary>
        bool AllowBack { get; set; }

        /// <summary>
        /// Включить отмену мастера.
        /// </summary>
        bool AllowCancel { get; set; }

        /// <summary>
        /// Включить переход к следующей странице.
        /// </summary>
        bool AllowNext { get; set; }

        /// <summary>
        /// Идентификатор диалога.
        /// </summary>
        Guid DialogId { get; set; }

        /// <summary>
        /// Заголовок диалога.
        /// </summary>
        string DialogTitle { get; set; }

        /// <summary>
        /// Признак последней страницы.
        /// </summary>
        bool IsLastPage { get; }

        /// <summary>
        /// Признак постоянных изменений на этой странице.
        /// </summary>
        bool IsPageChangesPermanent { get; set; }

        /// <summary>
        /// Модель следующей страницы.
        /// </summary>
        IWizardPageViewModel NextPage { get; set; }

        /// <summary>
        /// Контекст страницы.
        /// </summary>
        object PageContext { get; set; }

        /// <summary>
        /// Иконка страницы.
        /// </summary>
        ImageSource PageIcon { get; set; }

        /// <summary>
        /// Заголовок страницы.
        /// </summary>
        string PageTitle { get; set; }

        /// <summary>
        /// ViewModel предыдущей страницы.
        /// </summary>
        IWizardPageViewModel PreviousPage { get; set; }

        /// <summary>
        /// Отображать описание страницы.
        /// </summary>
        bool ShowDescription { get; set; }

        /// <summary>
        /// Отображать иконку страницы.
        /// </summary>
        bool ShowIcon { get; set; }

        /// <summary>
        /// Вызывается перед переходом на следующую страницу.
        /// </summary>
        void BeforeMoveToNextPage();

        /// <summary>
        /// Вызывается перед переходом на предыдущую страницу.
        /// </summary>
        void BeforeMoveToPreviousPage();

        /// <summary>
        /// Вызывается при закрытии диалога с кодом отмены.
        /// </summary>
        /// <returns>Завершен ли диалог.</returns>
        bool OnCancel();

        /// <summary>
        /// Событие отображения страницы.
        /// </summary>
        void OnPageLoaded();

        /// <summary>
        /// Валидация заполнении страницы.
        /// </summary>
        /// <returns>Валидна/Нет.</returns>
        bool Validate();
    }
}
