namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Interop;

    /// <summary>
    /// The dialog base.
    /// </summary>
    public class DialogBase : Window, IWinNccWindow
    {
        #region Constants

        /// <summary>
        ///     Кнопка close
        /// </summary>
        private const int CloseBox = 0x80000;

        /// <summary>
        ///     The Ex_DLGMODALFRAME.
        /// </summary>
        private const int ExDlgModalFrame = 0x1;

        /// <summary>
        ///     The GWL e x_ STYLE.
        /// </summary>
        private const int GwlExStyle = -20;

        /// <summary>
        ///     The win 32 GWL_STYLE.
        /// </summary>
        private const int GwlStyle = -16;

        /// <summary>
        ///     Кнопка maximize
        /// </summary>
        private const int MaximizeBox = 0x10000;

        /// <summary>
        ///     Кнопка minimize
        /// </summary>
        private const int MinimizeBox = 0x20000;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Получает или задает идентификатор окна
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets a value indicating whether is close button
        /// </summary>
        protected bool ShowCloseButton { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     The set foreground window.
        /// </summary>
        /// <param name="windowTitle">
        ///     The window title.
        /// </param>
        public static void SetForegroundWindow(string windowTitle)
        {
            // Finds a top-level window by exact title only; when none matches, FindWindow returns
            // 0, which is then passed on to SetForegroundWindow.
            var hwnd = FindWindow(null, windowTitle);
            SetForegroundWindow(hwnd);
        }

        /// <summary>
        /// The set dialog result.
        /// </summary>
        /// <param name="result">
        ///     The result.
        /// </param>
        public void SetDialogResult(bool? result)
        {
            try
            {
                // Setting DialogResult throws InvalidOperationException unless the window was
                // shown with ShowDialog; a modeless window is closed instead.
                this.DialogResult = result;
            }
            catch (Exception)
            {
                this.Close();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The find window.
        /// </summary>
        /// <param name="className">
        /// The class name.
        /// </param>
        /// <param name="windowName">
        /// The window name.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string className, string windowName);

        /// <summary>
        /// The get active window.
        /// </summary>
        /// <returns>
        /// The <see cref="Window"/>.
        /// </returns>
        protected Window GetActiveWindow()
        {
            if (Application.Current != null)
            {
                // Returns null when no window of the application is active, so the dialog is shown
                // without an owner.
                return Application.Current.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive);
            }

            return null;
        }

        /// <summary>
        /// The get window long.
        /// </summary>
        /// <param name="hWnd">
        /// The h wnd.
        /// </param>
        /// <param name="nIndex">
        /// The n index.
        /// </param>
        /// <returns>
        /// The Int32.
        /// </returns>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// The on source initialized.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Title-bar buttons can only be changed here, once the Win32 handle exists; an earlier
            // call would read the styles of a zero handle.
            if (DataContext is DialogViewModelBase viewModelBase)
            {
                this.SetWindowStyle(
                   viewModelBase.ShowMinimizeButton,
                   viewModelBase.ShowMaximizeButton,
                   viewModelBase.ShowCloseButton,
                   viewModelBase.ShowTitleIcon);
            }
        }

        /// <summary>
        /// The set foreground window.
        /// </summary>
        /// <param name="hWnd">
        ///     The h window.
        /// </param>
        /// <returns>
        /// The int.
        /// </returns>
        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern int SetForegroundWindow(int hWnd);

        /// <summary>
        /// The set window style.
        /// </summary>
        /// <param name="showMinimize">
        /// The show minimize.
        /// </param>
        /// <param name="showMaximize">
        /// The show maximize.
        /// </param>
        /// <param name="showCloseBox">
        /// The show close box.
        /// </param>
        /// <param name="showTitleIcon">
        /// The show title icon.
        /// </param>
        protected void SetWindowStyle(
            bool showMinimize = true,
            bool showMaximize = true,
            bool showCloseBox = true,
            bool showTitleIcon = true)
        {
            // Stored so that CommonDialog.OnClosing can block keyboard closing when the close
            // button is hidden.
            this.ShowCloseButton = showCloseBox;
            IntPtr handle = new WindowInteropHelper(this).Handle;
            // Reads the current style bits so that only the box bits are changed and all others
            // are kept.
            int windowStyles = GetWindowLong(handle, GwlStyle);

            if (showMaximize)
            {
                windowStyles |= MaximizeBox;
            }
            else
            {
                windowStyles &= ~MaximizeBox;
            }

            if (showMinimize)
            {
                windowStyles |= MinimizeBox;
            }
            else
            {
                windowStyles &= ~MinimizeBox;
            }

            if (showCloseBox)
            {
                windowStyles |= CloseBox;
            }
            else
            {
                windowStyles &= ~CloseBox;
            }

            if (!showTitleIcon)
            {
                // The modal-frame extended style removes the system icon from the title bar; Icon
                // is cleared as well so WPF does not set one again.
                int style = GetWindowLong(handle, GwlExStyle);
                SetWindowLong(handle, GwlExStyle, style | ExDlgModalFrame);
                Icon = null;
            }

            // Written after the extended style so both changes apply to the same handle.
            SetWindowLong(handle, GwlStyle, windowStyles);
        }

        /// <summary>
        /// The set window long.
        /// </summary>
        /// <param name="hWnd">
        /// The h wnd.
        /// </param>
        /// <param name="nIndex">
        /// The n index.
        /// </param>
        /// <param name="newLong">
        /// The new long.
        /// </param>
        /// <returns>
        /// The int.
        /// </returns>
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int newLong);

        #endregion

        /// <summary>
        /// Explicit implementation that forwards to the WPF Window member.
        /// </summary>
        bool IWinNccWindow.IsActive
        {
            get { return this.IsActive; }
        }

        void IWinNccWindow.Close()
        {
            this.Close();
        }
    }
}
