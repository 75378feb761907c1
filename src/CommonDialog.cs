/*
 * Hosts a DialogPageViewModel in a WPF window built on DialogBase. Both ShowDialog (modal) and
 * ShowWindow (modeless) copy the model's id, size, resize and background settings onto the window
 * through InitializeBeforeShow and make the model the DataContext. IsModal is true only while the
 * modal call is blocked, and ShowWindow refuses to run during that time. OnClosing reads
 * ShowCloseButton, which DialogBase sets from the view model once the window handle exists. The
 * explicit IDialog and IWinNccWindow members pass straight through to the matching Window members.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System.ComponentModel;

    /// <summary>
    /// The common dialog.
    /// </summary>
    public class CommonDialog : DialogBase, IDialog, IWinNccWindow
    {
        #region Static Fields

        /// <summary>
        ///     The is gradient background property.
        /// </summary>
        public static readonly DependencyProperty IsGradientBackgroundProperty;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Инициализирует статические свойства класса <see cref="CommonDialog"/>.
        /// </summary>
        static CommonDialog()
        {
            // Registers IsGradientBackground as a bool dependency property with a default of
            // false, so it can be bound and styled; InitializeBeforeShow sets it from the model's
            // ShowGradientBackground.
            IsGradientBackgroundProperty = DependencyProperty.Register("IsGradientBackground", typeof(bool), typeof(CommonDialog), new FrameworkPropertyMetadata(false));

            // Overriding the default style key makes WPF look for a theme style keyed by the
            // CommonDialog type instead of inheriting the Window style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CommonDialog), new FrameworkPropertyMetadata(typeof(CommonDialog)));
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Получает или задает флаг, отображать ли градиентный фон
        /// </summary>
        public bool IsGradientBackground
        {
            get
            {
                return (bool)GetValue(IsGradientBackgroundProperty);
            }

            set
            {
                SetValue(IsGradientBackgroundProperty, value);
            }
        }

        /// <summary>
        ///     Получает признак является ли модальным отображенное окно в данный момент
        /// </summary>
        public bool IsModal { get; private set; }

        /// <summary>
        ///     Получает модель данных
        /// </summary>
        public BaseViewModel ViewModel
        {
            // Returns null when the DataContext is unset or is not a BaseViewModel.
            get { return DataContext as BaseViewModel; }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The show dialog.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <returns>
        /// The System.Nullable`1[T -&gt; System.Boolean].
        /// </returns>
        public bool? ShowDialog(DialogPageViewModel model)
        {
            // Initialisation runs before Owner is set, so DataContext and Id are already in place
            // when the window handle is created and DialogBase applies the title-bar buttons.
            this.InitializeBeforeShow(model);
            // The owner is whichever application window is currently active, and may be null if
            // none is active.
            this.Owner = this.GetActiveWindow();
            if (string.IsNullOrEmpty(model.DialogIdentifier))
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            // IsModal stays true for as long as base.ShowDialog blocks, and the finally block
            // clears it even if showing throws.
            this.IsModal = true;
            try
            {
                return base.ShowDialog();
            }
            finally
            {
                this.IsModal = false;
            }
        }

        /// <summary>
        /// The show window.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        public void ShowWindow(DialogPageViewModel model)
        {
            // A window that is already shown modally cannot also be shown modelessly.
            if (IsModal)
            {
                throw new InvalidOperationException();
            }

            // Showing the same model again skips re-initialisation, so a window that is reopened
            // keeps its current size and position; a new model resets them and re-parents the
            // window to the main window.
            if (DataContext != model)
            {
                this.InitializeBeforeShow(model);
                this.Owner = Application.Current.MainWindow;
            }

            this.Show();
            // Restores the window if it was minimised, because Show alone does not change
            // WindowState.
            this.WindowState = WindowState.Normal;
        }


        #endregion

        #region Methods

        /// <summary>
        ///     The on closing.
        /// </summary>
        /// <param name="e">
        ///     The e.
        /// </param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Operator precedence groups this as (Alt and F4) or Escape. Only these keyboard
            // closes are cancelled, and only when the close button is hidden; closing from code or
            // any other route passes through to the base.
            if ((Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftAlt)) && Keyboard.IsKeyDown(Key.F4)
                || Keyboard.IsKeyDown(Key.Escape))
            {
                if (!ShowCloseButton)
                {
                    e.Cancel = true;
                    return;
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// The initialize before show.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        private void InitializeBeforeShow(DialogPageViewModel model)
        {
            // Id takes the model's DialogId, the same value that
            // DialogPageViewModel.SetDialogResut hands to the dialog service.
            this.Id = model.DialogId;
            this.DataContext = model;
            this.SnapsToDevicePixels = true;
            this.ShowInTaskbar = false;
            this.Width = model.Size.Width;
            this.MinWidth = model.MinWidth;
            this.Height = model.Size.Height;
            this.MinHeight = model.MinHeight;
            this.SizeToContent = model.SizeToContent;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.IsGradientBackground = model.ShowGradientBackground;
            // A resizable model gets a resize grip; otherwise the window cannot be resized at all.
            this.ResizeMode = model.CanResize ? ResizeMode.CanResizeWithGrip : ResizeMode.NoResize;
           
        }
        #endregion
        /// <summary>
        /// The interface events and properties simply forward to the inherited Window members, so
        /// handlers added through IDialog are attached to the window itself.
        /// </summary>
        event EventHandler IDialog.Closed
        {
            add { this.Closed += value; }
            remove { this.Closed -= value; }
        }

        event CancelEventHandler IDialog.Closing
        {
            add { this.Closing += value; }
            remove { this.Closing -= value; }
        }

        event RoutedEventHandler IDialog.Loaded
        {
            add { this.Loaded += value; }
            remove { this.Loaded -= value; }
        }

        double IDialog.Left
        {
            get { return this.Left; }
            set { this.Left = value; }
        }

        Window IDialog.Owner
        {
            get { return this.Owner; }
        }

        double IDialog.Top
        {
            get { return this.Top; }
            set { this.Top = value; }
        }

        WindowState IDialog.WindowState
        {
            get { return this.WindowState; }
            set { this.WindowState = value; }
        }

        bool IWinNccWindow.IsActive
        {
            get { return this.IsActive; }
        }

        void IDialog.Close()
        {
            this.Close();
        }
    }
}
