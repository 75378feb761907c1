/*
 * Tests how InstallationContext picks its starting language from a saved LCID or the UI culture,
 * and how SetDefaultCulture changes and saves it. Each test sets the thread UI culture first
 * because the context reads it when built. Tests that save a language remove it in a finally block
 * so that later tests start with nothing saved.
 */
namespace Lantevan.WinNcc.Installer.CommonControls.Tests
{
    using System.Globalization;
    using System.Threading;
    using Lantevan.WinNcc.Installer.CommonControls.Helpers;
    using Xunit;

    public class InstallationContextTests
    {
        [Fact]
        public void StartLanguageIsTheUiLanguageAndIsNotSaved()
        {
            // A specific culture such as de-DE is expected to give its neutral culture "de".
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");

            var context = new InstallationContext(InstallationType.Client);

            Assert.Equal("de", context.CurrentCulture.Name);
            // Zero means no LCID is stored, so building the context alone must not save anything.
            Assert.Equal(0, RegistryHelper.GetInstalledLcid(InstallationType.Client));
        }

        [Fact]
        public void SavedLcidComesBeforeTheUiLanguage()
        {
            try
            {
                // The saved "de" must win over the UI language "ru" set next.
                RegistryHelper.SetInstalledLcid(new CultureInfo("de"), InstallationType.Client);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru");

                var context = new InstallationContext(InstallationType.Client);

                Assert.Equal("de", context.CurrentCulture.Name);
                // The context is expected to set the thread UI culture to the saved language as
                // well.
                Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                SavedLcid.Remove(InstallationType.Client);
            }
        }

        [Fact]
        public void UnsupportedLanguageGivesEnglish()
        {
            // French is not one of the supported languages, so English is expected.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");

            Assert.Equal("en", new InstallationContext(InstallationType.Server).CurrentCulture.Name);
        }

        [Fact]
        public void SetDefaultCultureAppliesSavesAndRaisesCultureChanged()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            var context = new InstallationContext(InstallationType.Client);
            string titleSeenByHandler = null;
            // The handler records the title at the moment the event fires.
            context.CultureChanged += (sender, e) => titleSeenByHandler = context.ApplicationTitle;
            try
            {
                // The second argument asks for the language to be saved, which the two new
                // contexts below check.
                context.SetDefaultCulture(new CultureInfo("ru"), true);

                // The title is already in Russian inside the handler, so the culture is applied
                // before CultureChanged is raised.
                Assert.Equal("Установка клиента", titleSeenByHandler);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                // With the UI culture back to English, the server context stays English and only
                // the client context reads the saved "ru".
                Assert.Equal("en", new InstallationContext(InstallationType.Server).CurrentCulture.Name);
                Assert.Equal("ru", new InstallationContext(InstallationType.Client).CurrentCulture.Name);
            }
            finally
            {
                SavedLcid.Remove(InstallationType.Client);
            }
        }

        [Fact]
        public void TitleAndDescriptionFollowTheInstallationType()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");

            var client = new InstallationContext(InstallationType.Client);
            var server = new InstallationContext(InstallationType.Server);

            // The client and server use different resource keys for both the title and the
            // description.
            Assert.Equal(LocalizationHelper.GetString("InstallingNccClient"), client.ApplicationTitle);
            Assert.Equal(LocalizationHelper.GetString("InstallingNccServer"), server.ApplicationTitle);
            Assert.Equal(LocalizationHelper.GetString("SelectLanguageForInstallationProgram"), client.Description);
            Assert.Equal(LocalizationHelper.GetString("SelectLanguageForProgram"), server.Description);
        }
    }
}
