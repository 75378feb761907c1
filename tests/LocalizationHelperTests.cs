/*
 * Tests LocalizationHelper.GetString against the UI culture and checks the embedded XML string
 * tables. Unsupported languages are expected to fall back to English and unknown keys to throw. A
 * further test loads every .xml resource and requires all of them to have identical sorted key
 * lists.
 */
namespace Lantevan.WinNcc.Installer.CommonControls.Tests
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;
    using Lantevan.WinNcc.Installer.CommonControls.Helpers;
    using Xunit;

    public class LocalizationHelperTests
    {
        [Fact]
        public void GetStringGivesTheTextOfTheUiLanguage()
        {
            // Each pair is a culture name and the text expected for the key "Continue" in it.
            var expected = new[] { Tuple.Create("en", "Continue"), Tuple.Create("ru", "Продолжить"), Tuple.Create("de", "Weiter") };
            foreach (var pair in expected)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(pair.Item1);
                Assert.Equal(pair.Item2, LocalizationHelper.GetString("Continue"));
            }
        }

        [Fact]
        public void AnotherLanguageFallsBackToEnglishAndAnUnknownKeyThrows()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            Assert.Equal("Cancel", LocalizationHelper.GetString("Cancel"));
            // An unknown key throws rather than returning null or the key itself.
            Assert.Throws<ArgumentException>(() => LocalizationHelper.GetString("NoSuchKey"));
        }

        [Fact]
        public void EveryLanguageDefinesTheSameKeys()
        {
            var assembly = typeof(LocalizationHelper).Assembly;
            var keySets = assembly.GetManifestResourceNames()
                .Where(name => name.EndsWith(".xml"))
                .Select(name =>
                    {
                        using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                        {
                            // Gathers the sorted "name" attributes of the root's "data" elements,
                            // so the order of entries in a file does not matter.
                            return XDocument.Load(reader).Root.Elements("data").Select(x => x.Attribute("name").Value).OrderBy(x => x).ToList();
                        }
                    })
                .ToList();

            // Exactly three tables are expected, one for each supported language, and each one
            // must match the first.
            Assert.Equal(3, keySets.Count);
            Assert.All(keySets, keys => Assert.Equal(keySets[0], keys));
        }
    }
}
