namespace Lantevan.WinNcc.Installer.CommonControls.Tests
{
    using System;
    using System.Linq;
    using Microsoft.Win32;
    using Xunit;

    public class RegistryManagerTests
    {
        [Fact]
        public void StartEntryIsRemovedAndOtherEntriesStay()
        {
            // The entry's name is taken from the code: the string literal of the method that is not a key path.
            var method = typeof(RegistryManager).GetMethod("StopInstallerRunningWhenWindowsStarts");
            var il = method.GetMethodBody().GetILAsByteArray();
            var entryName = Enumerable.Range(0, il.Length - 4)
                .Where(i => il[i] == 0x72 && il[i + 4] == 0x70)
                .Select(i => method.Module.ResolveString(BitConverter.ToInt32(il, i + 1)))
                .Single(x => !x.Contains("\\"));

            const string RunOnce = @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce";
            using (var runOnce = Registry.CurrentUser.CreateSubKey(RunOnce))
            {
                runOnce.SetValue(entryName, "setup.exe");
                runOnce.SetValue("OtherProgram", "other.exe");
            }

            // The entries are read through a new handle, as the next start of Windows reads them.
            new RegistryManager().StopInstallerRunningWhenWindowsStarts();
            using (var runOnce = Registry.CurrentUser.OpenSubKey(RunOnce, true))
            {
                try
                {
                    Assert.Null(runOnce.GetValue(entryName));
                    Assert.Equal("other.exe", runOnce.GetValue("OtherProgram"));
                }
                finally
                {
                    runOnce.DeleteValue(entryName, false);
                    runOnce.DeleteValue("OtherProgram", false);
                }
            }
        }
    }
}
