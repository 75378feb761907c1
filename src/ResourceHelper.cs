namespace Lantevan.WinNcc.Installer.CommonControls
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Windows;

    /// <summary>
    /// Класс для чтения ресурсов.
    /// </summary>
    public class ResourceHelper
    {
        /// <summary>
        /// ResourceDictionary
        /// </summary>
        private static readonly ResourceDictionary resourceDictionary;

        /// <summary>
        /// Initializes static members of the <see cref="ResourceHelper"/> class.
        /// </summary>
        static ResourceHelper()
        {
            // Загрузка Сборки генериков чтобы обеспечить в ней отсутсутвие утечек памяти
            var currentAssembly = Assembly.GetAssembly(typeof(RightPartTemplateSelector));
            // Explicit loading of the assembly so the pack URI below resolves to it.
            Assembly.Load(currentAssembly.GetName());
            resourceDictionary = new ResourceDictionary { Source = new Uri("pack://application:,,,/Lantevan.WinNcc.Installer.CommonControls;component/Themes/Generic.xaml", UriKind.RelativeOrAbsolute) };
        }

        /// <summary>
        /// Возвращает ресурс соответствующий типу
        /// </summary>
        /// <typeparam name="T">Тип ресурса</typeparam>
        /// <param name="name">Имя ресурса</param>
        /// <returns>Объект ресурса определенного типа</returns>
        public static T GetResource<T>(string name) where T : class
        {
            // The library dictionary is searched first, so its keys override equal keys of the
            // application.
            if (resourceDictionary.Contains(name))
            {
                return resourceDictionary[name] as T;
            }

            if (Application.Current != null)
            {
                return Application.Current.Resources[name] as T;
            }
            return default(T);
        }
    }
}
