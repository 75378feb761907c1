/*
 * Tests how InstallationExecutor finds the product MSI for an installation type and LCID, starts
 * it with a log, and runs the prerequisite installers. Private paths are read by reflection, so
 * the files are created exactly where the code looks for them. The prerequisite installers are
 * replaced by shell scripts made executable with chmod, so that test needs a Unix-like system.
 * Every file and folder that a test creates is deleted in its finally block.
 */
namespace Lantevan.WinNcc.Installer.CommonControls.Tests
{
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using Xunit;

    public class InstallationExecutorTests
    {
        /// <summary>
        /// 1033 is the English (United States) LCID.
        /// </summary>
        private const int English = 1033;

        /// <summary>
        /// 1049 is the Russian LCID, the same value that RegistryHelperTests expects for ru-RU.
        /// </summary>
        private const int Russian = 1049;

        [Fact]
        public void InstallerIsFoundOnlyForItsTypeAndLanguage()
        {
            var path = PlaceInstaller(InstallationType.Client, English);
            try
            {
                // The lookup needs both the type and the LCID to match, so a Russian client or an
                // English server is not found.
                Assert.True(InstallationExecutor.NccInstallerExists(InstallationType.Client, English));
                Assert.False(InstallationExecutor.NccInstallerExists(InstallationType.Client, Russian));
                Assert.False(InstallationExecutor.NccInstallerExists(InstallationType.Server, English));
            }
            finally
            {
                // Deletes the whole installer folder along with the placed file.
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
        }

        [Fact]
        public void InstallNccStartsMsiexecWithALogThatNamesTheInstaller()
        {
            var installer = PlaceInstaller(InstallationType.Client, Russian);
            // Removes logs left by earlier runs so that an old log cannot satisfy the check below.
            FindLogs("Client").Concat(FindLogs("Server")).ToList().ForEach(File.Delete);
            try
            {
                // No server installer is placed, so this call should leave no server log.
                InstallationExecutor.InstallNcc(InstallationType.Server, Russian);
                InstallationExecutor.InstallNcc(InstallationType.Client, Russian);

                var logText = string.Empty;
                // The log may not be ready when InstallNcc returns, so it is read again up to 100
                // times, 100 ms apart, about 10 seconds in all.
                for (var i = 0; i < 100 && !logText.Contains(installer); i++)
                {
                    Thread.Sleep(100);
                    logText = string.Concat(FindLogs("Client").Select(File.ReadAllText));
                }

                Assert.Contains(installer, logText);
                Assert.Empty(FindLogs("Server"));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(installer), true);
                foreach (var log in FindLogs("Client"))
                {
                    File.Delete(log);
                    // The log folder is deleted only when removing the log has left it empty.
                    if (!Directory.EnumerateFileSystemEntries(Path.GetDirectoryName(log)).Any())
                    {
                        Directory.Delete(Path.GetDirectoryName(log));
                    }
                }
            }
        }

        [Fact]
        public void PrerequisiteInstallFailsWhenItsInstallerIsMissing()
        {
            // With no prerequisite installers beside the launcher, both installs report failure.
            Assert.False(InstallationExecutor.InstallNetFramework());
            Assert.False(InstallationExecutor.InstallRedist());
        }

        [Fact]
        public void PrerequisiteInstallersBesideTheLauncherRunFromAnyFolderAndTheCheckIsRepeated()
        {
            // The installer paths are read from two private static fields by reflection.
            var installers = new[] { "NetFrameworkFile", "VsRedistFile" }
                .Select(name => (string)typeof(InstallationExecutor)
                    .GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
                .ToArray();
            foreach (var installer in installers)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(installer));
                // Each script only creates an empty file named after itself plus ".ran", so the
                // test can tell that it ran.
                File.WriteAllText(installer, "#!/bin/sh\n: > \"$0.ran\"\n");
                Process.Start("chmod", "+x \"" + installer + "\"").WaitForExit();
            }

            var workingFolder = Directory.GetCurrentDirectory();
            // Running from the temp folder checks that the installers are found by their own paths
            // and not through the working folder.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            try
            {
                // Each installer exits with 0, but its component is still not found afterwards.
                Assert.False(InstallationExecutor.InstallNetFramework());
                Assert.False(InstallationExecutor.InstallRedist());
                // Both scripts ran, so the false results come from the check after installing and
                // not from a missing file.
                Assert.All(installers, installer => Assert.True(File.Exists(installer + ".ran")));
            }
            finally
            {
                Directory.SetCurrentDirectory(workingFolder);
                foreach (var installer in installers)
                {
                    Directory.Delete(Path.GetDirectoryName(installer), true);
                }
            }
        }

        /// <summary>
        /// Creates an empty MSI where the code looks for it, and gives its path.
        /// </summary>
        private static string PlaceInstaller(InstallationType installationType, int lcid)
        {
            // Calls the private GetInstallerPath with the type and LCID to get the exact path that
            // is searched.
            var path = (string)typeof(InstallationExecutor)
                .GetMethod("GetInstallerPath", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { installationType, lcid });
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Empty);
            return path;
        }

        /// <summary>
        /// The msiexec logs of an installation type, in the folders of the temp folder.
        /// </summary>
        private static string[] FindLogs(string installationType)
        {
            // Searches only the direct subfolders of the temp folder, for names such as
            // "logXClient_Y.txt".
            return Directory.GetDirectories(Path.GetTempPath())
                .SelectMany(folder => Directory.GetFiles(folder, "log*" + installationType + "_*.txt"))
                .ToArray();
        }
    }
}
