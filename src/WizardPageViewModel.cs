namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System;
    using System.Windows.Media;
    using Lantevan.WinNcc.Installer.CommonControls.Helpers;

    /// <summary>
    /// Базовая модель страницы визарда
    /// </summary>
    public class WizardPageViewModel : BaseViewModel, IWizardPageViewModel
    {
        /// <summary>
        /// Флаг разрешения возврата на предыдущую страницу
        /// </summary>
        private bool allowBack = true;

        /// <summary>
        /// Флаг разрешения отмены визарда
        /// </summary>
        private bool allowCancel = true;

        /// <summary>
        /// Флаг разрешения перехода на следующую страницу
        /// </summary>
        private bool allowNext = true;

        /// <summary>
        /// Флаг отмены работы
        /// </summary>
        private bool canceled;

        /// <summary>
        /// Описание страницы
        /// </summary>
        private string description;

        /// <summary>
        /// Заголовок диалога.
        /// </summary>
        private string dialogTitle;

        /// <summary>
        /// Флаг, показывающий совершаются ли на этой странице постоянные изменения в системе
        /// т.е. реальные действия, изменения настроек. Если значение True, то при нажатии кнопки "Отменить"
        /// будет показан соответствующий флек на последующей или предыдущей страницах
        /// с текстом о том, что изменения не были произведены
        /// </summary>
        private bool isPageChangesPermanent;

        /// <summary>
        /// Ссылка на следующую страницу визарда
        /// </summary>
        private IWizardPageViewModel nextPage;

        /// <summary>
        /// Контекст страницы
        /// </summary>
        private object pageContext;

        /// <summary>
        /// Шаблон модели.
        /// </summary>
        private string viewModelTemplate;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPageViewModel"/> class.
        /// </summary>
        public WizardPageViewModel()
        {
            // Every page starts with the empty template; derived pages replace it in their
            // constructors.
            ViewModelTemplate = "EmptyTemplate";
        }

        /// <summary>
        /// Gets or sets a value indicating whether a allow back
        /// </summary>
        public bool AllowBack
        {
            get
            {
                return this.allowBack;
            }

            set
            {
                this.allowBack = value;
                this.Notify("AllowBack");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a allow cancel
        /// </summary>
        public bool AllowCancel
        {
            get
            {
                return this.allowCancel;
            }

            set
            {
                this.allowCancel = value;
                this.Notify("AllowCancel");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a allow next
        /// </summary>
        public bool AllowNext
        {
            get
            {
                return this.allowNext;
            }

            set
            {
                this.allowNext = value;
                this.Notify("AllowNext");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a canceled
        /// </summary>
        public bool Canceled
        {
            get
            {
                return this.canceled;
            }

            set
            {
                // Unlike the other setters, this one notifies only on an actual change.
                if (this.canceled != value)
                {
                    this.canceled = value;
                    this.Notify("Canceled");
                }
            }
        }

        /// <summary>
        /// Gets or sets a description
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                this.description = value;
                this.Notify("Description");
            }
        }

        /// <summary>
        /// Gets or sets the ID диалога.
        /// </summary>
        public Guid DialogId { get; set; }

        /// <summary>
        /// Gets or sets the заголовок диалога.
        /// </summary>
        public string DialogTitle
        {
            get
            {
                return this.dialogTitle;
            }

            set
            {
                this.dialogTitle = value;
                this.Notify("DialogTitle");
            }
        }

        /// <summary>
        /// Gets a value indicating whether a is last page
        /// </summary>
        public bool IsLastPage
        {
            get
            {
                // A page counts as last until NextPage is set, which can happen late, as in
                // LanguagesViewModel before moving on.
                return this.NextPage == null;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a is page changes permanent
        /// </summary>
        public bool IsPageChangesPermanent
        {
            get
            {
                return this.isPageChangesPermanent;
            }

            set
            {
                this.isPageChangesPermanent = value;
                this.Notify("IsPageChangesPermanent");
            }
        }

        /// <summary>
        /// Gets or sets the next page
        /// </summary>
        public IWizardPageViewModel NextPage
        {
            get
            {
                return this.nextPage;
            }

            set
            {
                this.nextPage = value;
                this.Notify("NextPage");
                // IsLastPage is derived from NextPage, so it is notified here as well for bindings
                // to update.
                this.Notify("IsLastPage");
            }
        }

        /// <summary>
        /// Gets or sets the page context
        /// </summary>
        public object PageContext
        {
            get
            {
                return this.pageContext;
            }

            set
            {
                this.pageContext = value;
                this.Notify("PageContext");
            }
        }

        /// <summary>
        /// Gets or sets the page icon
        /// </summary>
        public ImageSource PageIcon { get; set; }

        /// <summary>
        /// Gets or sets the page title
        /// </summary>
        public string PageTitle { get; set; }

        /// <summary>
        /// Gets or sets the previous page
        /// </summary>
        public IWizardPageViewModel PreviousPage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a show description
        /// </summary>
        public bool ShowDescription { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a show icon
        /// </summary>
        public bool ShowIcon { get; set; }

        /// <summary>
        /// Вызывается до перехода на следующую страницу
        /// </summary>
        public virtual void BeforeMoveToNextPage()
        {
        }

        /// <summary>
        /// Вызывается до перехода на предыдущую страницу
        /// </summary>
        public virtual void BeforeMoveToPreviousPage()
        {
        }

        /// <summary>
        /// Вызывается после нажатия на отмену
        /// </summary>
        /// <returns>Является ли отмена возможной</returns>
        public virtual bool OnCancel()
        {
            return true;
        }

        /// <summary>
        /// Обработать отображение страницы.
        /// </summary>
        public void OnPageLoaded()
        {
            // DialogTitle is notified again on load so the wizard window copies the title of the
            // page just shown.
            this.Notify("DialogTitle");
            // Derived pages override the protected hook instead of OnPageLoaded, so the title
            // notification always runs.
            this.OnPageLoadedProtected();
        }

        /// <summary>
        /// Вызывается после нажатия на кнопку "Далее". Позволяет выполнить проверку вновь вводимых данных
        /// </summary>
        /// <returns>Если True, то переходим на следующую страницу</returns>
        public virtual bool Validate()
        {
            // Returning false keeps the wizard on the current page; BeforeMoveToNextPage is then
            // not called.
            return true;
        }

        protected virtual void OnPageLoadedProtected()
        {
        }
    }
}
