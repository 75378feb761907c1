namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Селектор для страниц визарда.
    /// </summary>
    public class RightPartTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Получить шаблон для страницы.
        /// </summary>
        /// <param name="item">Модель страницы.</param>
        /// <param name="container">Контейнер.</param>
        /// <returns>Шаблон.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            BaseViewModel viewModel = item as BaseViewModel;
            if (viewModel != null && viewModel.ViewModelTemplate != null)
            {
                // The template key is the page's ViewModelTemplate name; an unknown key gives null
                // and an empty page.
                return ResourceHelper.GetResource<DataTemplate>(viewModel.ViewModelTemplate);
            }

            return null;
        }
    }
}
