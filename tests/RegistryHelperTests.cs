/*
 * Tests that RegistryHelper stores the setup LCID separately for each installation type and reads
 * a value that is not a number as zero.
 */
namespace Lantevan.WinNcc.Installer.CommonControls.Tests
{
    using System.Globalization;
    using Lantevan.WinNcc.Installer.CommonControls.Helpers;
    using Xunit;

    public class RegistryHelperTests
    {
        [Fact]
        public void SavedLcidIsReadBackForItsInstallationTypeOnly()
        {
            // The test relies on no server LCID being saved when it starts.
            Assert.Equal(0, RegistryHelper.GetInstalledLcid(InstallationType.Server));
            try
            {
                RegistryHelper.SetInstalledLcid(new CultureInfo("ru-RU"), InstallationType.Server);

                // ru-RU is stored and read back as LCID 1049, and the client entry stays unset.
                Assert.Equal(1049, RegistryHelper.GetInstalledLcid(InstallationType.Server));
                Assert.Equal(0, RegistryHelper.GetInstalledLcid(InstallationType.Client));
            }
            finally
            {
                SavedLcid.Remove(InstallationType.Server);
            }
        }

        [Fact]
        public void NonNumericSavedValueGivesZero()
        {
            try
            {
                using (var key = SavedLcid.OpenKey(InstallationType.Client))
                {
                    // Writes the text "ru" straight into the value, bypassing SetInstalledLcid.
                    key.SetValue(SavedLcid.ValueName, "ru");
                }

                Assert.Equal(0, RegistryHelper.GetInstalledLcid(InstallationType.Client));
            }
            finally
            {
                SavedLcid.Remove(InstallationType.Client);
            }
        }
    }
}
