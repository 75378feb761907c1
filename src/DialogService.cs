namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Дефолтная реализация диалоговой службы.
    /// </summary>
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Список немодальных окон с привязкой к id
        /// </summary>
        private readonly Dictionary<string, IDialog> nonModalWindows = new Dictionary<string, IDialog>();

        /// <summary>
        /// Задать результат диалога
        /// </summary>
        /// <param name="dialogResult">Результат диалога</param>
        public void SetDialogResultForActiveWindow(bool? dialogResult)
        {
            // With no active window the main window is used, so a result can still be set when
            // focus is elsewhere; both can be null.
            var activeWindow = GetActiveWindow() ?? (Application.Current != null ? Application.Current.MainWindow : null);
            if (activeWindow is IDialog dialog)
            {
                // Non-modal dialogs are closed without a result, since DialogResult may only be
                // set on a window shown with ShowDialog.
                if (!dialog.IsModal)
                {
                    activeWindow.Close();
                    return;
                }
            }

            // Only windows of this library get a result; other active windows are left open.
            if (activeWindow is IWinNccWindow)
            {
                activeWindow.DialogResult = dialogResult;
                activeWindow.Close();
            }
        }

        /// <summary>
        /// Закрывает активное окно визарда
        /// </summary>
        public void CloseActiveWizard()
        {
            var activeWindow = GetActiveWindow();
            if (activeWindow is WizardWindow)
            {
                // Setting DialogResult on a modal window also closes it, so no explicit Close call
                // is needed.
                activeWindow.DialogResult = false;
            }
        }

        /// <summary>
        /// Создать диалоговое окно.
        /// </summary>
        /// <param name="model">Модель диалога</param>
        /// <returns>Диалоговое окно</returns>
        public IDialog CreateDialog(DialogPageViewModel model)
        {
            return InitializeDialog(model);
        }

        /// <summary>
        /// Найти окно по заданному идентифкатору
        /// </summary>
        /// <param name="windowCookie">Идентификатор</param>
        /// <returns>Информация, полученная при показе окна.</returns>
        public IDialog FindWindow(string windowCookie)
        {
            // An unknown cookie yields null rather than an exception; callers must check for null.
            if (!this.nonModalWindows.ContainsKey(windowCookie))
            {
                return null;
            }

            return this.nonModalWindows[windowCookie];
        }

        /// <summary>
        /// Текущее активное окно приложения.
        /// </summary>
        /// <returns>Окно.</returns>
        public Window GetActiveWindow()
        {
            if (Application.Current != null)
            {
                // Returns null when no window of the application is active, for example while
                // another process has focus.
                return Application.Current.Windows.Cast<Window>().Where(window => window.IsActive).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Закрыть окно и задать результат работы.
        /// </summary>
        /// <param name="windowId">Id окна.</param>
        /// <param name="dialogResult">Результат работы.</param>
        public void SetDialogResultForWindow(Guid windowId, bool? dialogResult)
        {
            if (Application.Current != null)
            {
                var window = Application.Current.Windows.OfType<IWinNccWindow>().FirstOrDefault(candidate => candidate.Id == windowId);
                if (window != null)
                {
                    // A null result means close only; any value is passed to the window so it can
                    // end its modal loop with that result.
                    if (!dialogResult.HasValue)
                    {
                        window.Close();
                    }
                    else
                    {
                        window.SetDialogResult(dialogResult);
                    }
                }
            }
            else
            {
                // Without a WPF Application the windows are found through their presentation
                // sources; only visible library windows are considered. The visibility is read on
                // the window's own dispatcher, since this branch may run off that window's thread.
                foreach (PresentationSource source in PresentationSource.CurrentSources)
                {
                    if (source.RootVisual is IWinNccWindow win && source.RootVisual.Dispatcher.Invoke(() => ((Window)source.RootVisual).Visibility) == Visibility.Visible)
                    {
                        if (win.Id == windowId)
                        {
                            Window uiControl = win as Window;
                            if (uiControl != null)
                            {
                                // The result is set on the window's own dispatcher because this
                                // branch may run off that window's thread.
                                uiControl.Dispatcher.Invoke(() => win.SetDialogResult(dialogResult));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Отобразить диалоговое окно и вернуть результат, выбранный пользователем.
        /// </summary>
        /// <param name="model">Модель диалога</param>
        /// <returns>Результат, выбранный пользователем</returns>
        public bool? ShowDialog(DialogPageViewModel model)
        {
            return InitializeDialog(model).ShowDialog(model);
        }

        /// <summary>
        /// Отобразить диалоговое окно и вернуть результат, выбранный пользователем.
        /// </summary>
        /// <param name="model">Модель представления.</param>
        /// <returns>Результат, выбранный пользователем.</returns>
        public bool? ShowDialog(BaseViewModel model)
        {
            var vm = new DialogPageViewModel { ContextView = model };
            return this.ShowDialog(vm);
        }

        /// <summary>
        /// Отобразить сообщение.
        /// </summary>
        /// <param name="message">Текст сообщения.</param>
        /// <param name="caption">Заголовок.</param>
        /// <param name="buttons">Кнопки.</param>
        /// <returns>Результат отображения.</returns>
        public bool? ShowMessageBox(string message, string caption, MessageBoxButton buttons = MessageBoxButton.OK)
        {
            // Only Cancel and No map to false; None, OK, Yes and any other result map to true.
            switch (MessageBox.Show(message, caption, buttons))
            {
                case MessageBoxResult.None:
                    return true;
                case MessageBoxResult.OK:
                    return true;
                case MessageBoxResult.Cancel:
                    return false;
                case MessageBoxResult.Yes:
                    return true;
                case MessageBoxResult.No:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Отобразить окно (перевести диалог в немодальное состояние).
        /// </summary>
        /// <param name="model">Модель диалога</param>
        public void ShowWindow(DialogPageViewModel model)
        {
            IDialog win;
            // A window without a cookie is always created anew and never tracked; a known cookie
            // reuses the existing window.
            if (string.IsNullOrEmpty(model.WindowCookie) || !this.nonModalWindows.ContainsKey(model.WindowCookie))
            {
                win = this.InitializeDialog(model);
                if (!string.IsNullOrEmpty(model.WindowCookie))
                {
                    // The Closed handler removes the entry again, so a cookie can be reused after
                    // its window is closed.
                    this.nonModalWindows.Add(model.WindowCookie, win);
                    win.Closed += this.NonModalWindowClosed;
                }
            }
            else
            {
                win = this.nonModalWindows[model.WindowCookie];
            }

            // An exception from showing the window reaches the caller, and the window is no longer
            // kept under its cookie.
            try
            {
                win.ShowWindow(model);
            }
            catch (Exception)
            {
                if (!string.IsNullOrEmpty(model.WindowCookie))
                {
                    this.nonModalWindows.Remove(model.WindowCookie);
                    win.Closed -= this.NonModalWindowClosed;
                }

                throw;
            }
        }

        /// <summary>
        /// Отобразить окно (перевести диалог в немодальное состояние).
        /// </summary>
        /// <param name="model">Модель представления.</param>
        /// <param name="windowCookie">Идентификатор окна.</param>
        public void ShowWindow(BaseViewModel model, string windowCookie)
        {
            var dialogModel = new DialogPageViewModel()
            {
                ContextView = model,
                WindowCookie = windowCookie
            };
            // The cookie identifies the window for later reuse through FindWindow or a repeated
            // ShowWindow.
            ShowWindow(dialogModel);
        }

        /// <summary>
        /// Отобразить визард
        /// </summary>
        /// <param name="model">Модель визарда.</param>
        /// <returns>Результат выбора.</returns>
        public bool? ShowWizard(WizardViewModel model)
        {
            return new WizardWindow().ShowDialog(model);
        }

        /// <summary>
        /// Инициализировать окно модели.
        /// </summary>
        /// <param name="model">Модель.</param>
        /// <returns>Окно.</returns>
        private IDialog InitializeDialog(DialogPageViewModel model)
        {
            CommonDialog dialog = new CommonDialog();
            // Returns null when the model is null; every caller that uses the result directly then
            // fails with a null reference.
            if (model == null)
            {
                return null;
            }

            if (model.ContextView != null)
            {
                // The automation id is taken from the view model's hash code, so it is only as
                // stable as that hash.
                AutomationProperties.SetAutomationId(dialog, model.ContextView.GetHashCode().ToString());
            }

            dialog.Id = model.DialogId;

            // Focus is set again on every activation, not only on the first one.
            dialog.Activated += (sender, e) =>
                {
                    dialog.Focus();
                    SetDefaultFocus(model);
                };

            return dialog;
        }

        /// <summary>
        /// Обработчик события закрытия немодального окна.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Параметры.</param>
        private void NonModalWindowClosed(object sender, EventArgs e)
        {
            var dialog = (IDialog)sender;
            // The handler is detached first so the service holds no reference to the closed
            // dialog.
            dialog.Closed -= this.NonModalWindowClosed;
            if (dialog.ViewModel is DialogPageViewModel model)
            {
                var key = model.WindowCookie;
                // A dialog whose view model has no cookie was never added to the dictionary, so
                // there is nothing to remove.
                if (!string.IsNullOrEmpty(key))
                {
                    this.nonModalWindows.Remove(key);
                }
            }
        }

        private void SelectAllTextForFocusedElement(IInputElement defaultFocusedElement)
        {
            var textBox = defaultFocusedElement as TextBoxBase;
            var passwordBox = defaultFocusedElement as PasswordBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
            else if (passwordBox != null)
            {
                passwordBox.SelectAll();
            }
        }

        /// <summary>
        /// Задать фокус для контрола по умолчанию.
        /// </summary>
        /// <param name="model">Модель представления</param>
        private void SetDefaultFocus(DialogPageViewModel model)
        {
            if (model != null)
            {
                var checkFocusFocus = model.ContextView;
            }
        }
    }
}
