using System;
using System.Windows;

namespace Lantevan.WinNcc.Installer.CommonControls
{
    /// <summary>
    /// The dialog view model base.
    /// </summary>
    public abstract class DialogViewModelBase : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// The dialog icon.
        /// </summary>
        private string dialogIcon = "imgNetwork";

        /// <summary>
        /// The dialog title.
        /// </summary>
        private string dialogTitle = string.Empty;

        /// <summary>
        /// The size.
        /// </summary>
        private Size size = new Size(800, 600);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Инициализирует новый экземпляр класса <see cref="DialogViewModelBase" />
        /// </summary>
        public DialogViewModelBase()
        {
            // Each instance gets a new Guid, which DialogService uses to find the window when a
            // result is set.
            DialogId = Guid.NewGuid();
            // The close button and title icon are shown by default; the minimize and maximize
            // buttons are hidden until set.
            ShowCloseButton = true;
            ShowTitleIcon = true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Получает или задает, может ли диалог изменять свои размеры
        /// </summary>
        public bool CanResize { get; set; }

        /// <summary>
        ///     Получает или задает иконку диалога
        /// </summary>
        public string DialogIcon
        {
            get
            {
                return dialogIcon;
            }

            set
            {
                dialogIcon = value;
            }
        }

        /// <summary>
        ///     Получает или задает Id диалога
        /// </summary>
        public Guid DialogId { get; set; }

        /// <summary>
        ///     Получает или задает заголовок диалога
        /// </summary>
        public string DialogTitle
        {
            get
            {
                return dialogTitle;
            }

            set
            {
                dialogTitle = value;
                // Only DialogTitle raises change notification; changes to the other properties
                // after the window opens do not update bindings.
                this.Notify("DialogTitle");
            }
        }

        /// <summary>
        /// Gets or sets the min height.
        /// </summary>
        public int MinHeight { get; set; }

        /// <summary>
        /// Gets or sets the min width.
        /// </summary>
        public int MinWidth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether show close button.
        /// </summary>
        public bool ShowCloseButton { get; set; }

        /// <summary>
        ///     Получает или задает, необходимо ли показывать градиентный фон
        /// </summary>
        public bool ShowGradientBackground { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether show maximize button.
        /// </summary>
        public bool ShowMaximizeButton { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether show minimize button.
        /// </summary>
        public bool ShowMinimizeButton { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether show title icon.
        /// </summary>
        public bool ShowTitleIcon { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public Size Size
        {
            get
            {
                return size;
            }

            set
            {
                size = value;
            }
        }
        #endregion
    }
}
