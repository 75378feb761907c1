/*
 * Serves localized UI strings from XML files embedded in the assembly. The static constructor
 * loads one key/value table for each supported culture, and GetString picks a table by the
 * thread's UI language. If that language has no table, it falls back to "en".
 */
namespace Lantevan.WinNcc.Installer.CommonControls.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Xml.Linq;

    /// <summary>
    /// The localization helper.
    /// </summary>
    public static class LocalizationHelper
    {
        #region Constants

        private const string DefaultCulture = "en";

        #endregion

        #region Static Fields

        /// <summary>
        /// Maps a two-letter culture name to its key/value table. It is filled once and only read
        /// afterwards.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> Localizations;

        private static readonly string[] SupportedCultures;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Инициализирует статические свойства класса <see cref="LocalizationHelper"/>.
        /// </summary>
        static LocalizationHelper()
        {
            // The list of cultures decides which embedded XML files must exist; a missing one
            // makes the static constructor throw.
            SupportedCultures = new[] { DefaultCulture, "ru", "de" };

            Localizations = new Dictionary<string, Dictionary<string, string>>();
            foreach (var supportedCulture in SupportedCultures)
            {
                Localizations[supportedCulture] = GetLocalizationStrings(supportedCulture);
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The get string.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// The System.String.
        /// </returns>
        public static string GetString(string key)
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            var currentCulture = culture.TwoLetterISOLanguageName;

            // A UI language such as "fr" has no table, so lookups use the "en" table.
            if (Localizations.Any(x => x.Key == currentCulture) == false)
            {
                currentCulture = DefaultCulture;
            }

            var localizationStrings = Localizations[currentCulture];
            // A missing key raises an error instead of falling back to the default culture's
            // table.
            if (localizationStrings.ContainsKey(key) == false)
            {
                throw new ArgumentException("Unable to find resource: " + key);
            }

            return localizationStrings[key];
        }

        #endregion

        #region Methods

        private static Dictionary<string, string> GetLocalizationStrings(string culture)
        {
            // Capitalises the first letter, so "ru" selects the resource ending in
            // "LocalizationRu.xml".
            var pascalCaseCulture = culture.Substring(0, 1).ToUpper() + culture.Substring(1);
            var resourceName = string.Format(
                "Lantevan.WinNcc.Installer.CommonControls.Properties.Localization{0}.xml",
                pascalCaseCulture);

            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            using (var reader = new StreamReader(stream))
            {
                // Reads each root/data element's name attribute as the key and its value child as
                // the text. A duplicate name makes ToDictionary throw.
                return XDocument.Load(reader)
                    .Element("root")
                        .Elements("data")
                            .Select(
                                x =>
                                new
                                    {
                                        Key = x.Attribute("name").Value, Value = x.Element("value").Value
                                   })
                            .ToDictionary(x => x.Key, y => y.Value);
            }
        }

        #endregion
    }
}
