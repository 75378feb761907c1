namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Input;

    /// <summary>
    /// Окно визарда
    /// </summary>
    public partial class WizardWindow : DialogBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardWindow"/> class.
        /// </summary>
        public WizardWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The show dialog.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public new bool? ShowDialog(WizardViewModel model)
        {
            this.Id = model.DialogId;
            this.DataContext = model;
            this.SnapsToDevicePixels = true;
            // Owner is the active window, which is null at start-up; then the wizard centers on
            // the screen.
            this.Owner = GetActiveWindow();
            this.ShowInTaskbar = true;
            this.Width = model.Size.Width;
            this.MinWidth = model.MinWidth;
            this.Height = model.Size.Height;
            this.MinHeight = model.MinHeight;
            this.WindowStartupLocation = this.Owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
            this.ResizeMode = model.CanResize ? ResizeMode.CanResize : ResizeMode.NoResize;
            return base.ShowDialog();
        }

        /// <summary>
        /// Вызывается до закрытия окна.
        /// </summary>
        /// <param name="e">Параметры.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Alt+F4 is ignored, so the wizard can only be closed through its own buttons.
            if (Keyboard.IsKeyDown(Key.RightAlt) || Keyboard.IsKeyDown(Key.LeftAlt))
            {
                if (Keyboard.IsKeyDown(Key.F4))
                {
                    e.Cancel = true;
                    return;
                }
            }

            base.OnClosing(e);
        }
    }
}
