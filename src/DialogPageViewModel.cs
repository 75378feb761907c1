using System.Windows;
using System.Windows.Controls;

using Lantevan.WinNcc.Installer.CommonControls.Helpers;

namespace Lantevan.WinNcc.Installer.CommonControls
{
    /// <summary>
    ///     Представляет модель данных стандартных диалогов
    /// </summary>
    public class DialogPageViewModel : DialogViewModelBase
    {
        #region Fields

        /// <summary>
        /// The accept command.
        /// </summary>
        private readonly DelegateCommand acceptCommand = new DelegateCommand {Name = LocalizationHelper.GetString("Apply") };

        /// <summary>
        ///     Поле для доступа к методам показа диалога
        /// </summary>
        protected readonly IDialogService DialogService = new DialogService();

        /// <summary>
        /// The cancel command.
        /// </summary>
        private readonly DelegateCommand cancelCommand = new DelegateCommand() {Name = LocalizationHelper.GetString("Cancel") };

        /// <summary>
        /// The ok command.
        /// </summary>
        private readonly DelegateCommand okCommand = new DelegateCommand() {Name = LocalizationHelper.GetString("Ok") };

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Инициализирует новый экземпляр класса <see cref="DialogPageViewModel" />
        /// </summary>
        public DialogPageViewModel()
        {
            // OK and Cancel are enabled only when the command parameter is a Window, so the view
            // must bind CommandParameter to the window.
            this.OkCommand.CanExecuteDelegate = o => o is Window;
            this.OkCommand.ExecuteDelegate = o => this.SetDialogResut(true);

            this.CancelCommand.CanExecuteDelegate = o => o is Window;
            this.CancelCommand.ExecuteDelegate = o => this.SetDialogResut(false);

            // Apply is added to Commands but starts hidden and has no execute delegate.
            this.AcceptCommand.IsVisible = false;
            this.OkCommand.IsVisible = true;
            this.CancelCommand.IsVisible = true;

            CanResize = true;
            // Manual sizing is the default, so InitializeBeforeShow applies Size as fixed
            // dimensions.
            this.SizeToContent = SizeToContent.Manual;

            this.Commands.Add(this.OkCommand);
            this.Commands.Add(this.CancelCommand);
            this.Commands.Add(this.AcceptCommand);

            // Maximize is shown by default here, unlike DialogViewModelBase, where it starts
            // hidden.
            this.ShowMaximizeButton = true;
            this.WindowCookie = string.Empty;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Получает команду нажатия кнопки Apply в стандартном диалоге.
        /// </summary>
        public DelegateCommand AcceptCommand
        {
            get
            {
                return this.acceptCommand;
            }
        }

        /// <summary>
        ///     Команда нажатия кнопки Cancel в стандартном диалоге
        /// </summary>
        public DelegateCommand CancelCommand
        {
            get
            {
                return this.cancelCommand;
            }
        }

        /// <summary>
        ///     Получает или задает представление контекста отображения
        /// </summary>
        public BaseViewModel ContextView { get; set; }

        /// <summary>
        ///     Получает или задает идентификатор диалога
        /// </summary>
        public string DialogIdentifier { get; set; }

        /// <summary>
        ///     Получает или задает представление подвала диалога
        /// </summary>
        /// <remarks>
        ///     Если свойство ViewModelTemplate указывает на шаблон, <see cref="ItemsControl" />, то при открытии диалога, в него
        ///     будет добавлен
        ///     элемент переданный в FooterView
        /// </remarks>
        public BaseViewModel FooterView { get; set; }

        /// <summary>
        ///     Команда нажатия кнопки OK в стандартном диалоге
        /// </summary>
        public DelegateCommand OkCommand
        {
            get
            {
                return this.okCommand;
            }
        }

        /// <summary>
        /// Gets or sets the size to content.
        /// </summary>
        public SizeToContent SizeToContent { get; set; }

        /// <summary>
        ///     Получает или задает представление окна статуса обработки
        /// </summary>
        public BaseViewModel StatusView { get; set; }

        /// <summary>
        /// Gets or sets the window cookie.
        /// </summary>
        public string WindowCookie { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Задает результат работы диалога
        /// </summary>
        /// <param name="dialogResult">
        /// Результат диалога
        /// </param>
        public void SetDialogResut(bool? dialogResult)
        {
            // Looks up the open window by DialogId and sets its result.
            this.DialogService.SetDialogResultForWindow(this.DialogId, dialogResult);
        }

        #endregion
    }
}
