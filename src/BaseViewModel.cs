namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Input;

    /// <summary>
    /// The base view model.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        #region Fields

        private string viewModelTemplate;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Инициализирует экземпляр класса <see cref="BaseViewModel" />
        /// </summary>
        protected BaseViewModel()
        {
            Commands = new List<ICommand>();
        }

        #endregion

        #region Events

        /// <summary>
        /// The property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the commands.
        /// </summary>
        public IList<ICommand> Commands { get; private set; }

        /// <summary>
        /// Gets or sets the view model template.
        /// </summary>
        public string ViewModelTemplate
        {
            get
            {
                return this.viewModelTemplate;
            }

            set
            {
                this.viewModelTemplate = value;
                // Raised on every set, even when the value is unchanged.
                Notify("ViewModelTemplate");
            }
        }

        /// <summary>
        ///     Поле для доступа к методам показа диалога
        /// </summary>
        protected readonly IDialogService DialogService = new DialogService();
        #endregion

        #region Methods

        protected void Notify(string propertyName)
        {
            // Copies the handler to a local so an unsubscribe on another thread between the null
            // check and the call cannot cause a NullReferenceException.
            var onPropertyChanged = this.PropertyChanged;
            if (onPropertyChanged != null)
            {
                onPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
