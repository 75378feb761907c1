/*
 * Tests that DelegateCommand passes the command parameter to both its delegates, and that a
 * command built without delegates can always execute and does nothing.
 */
namespace Lantevan.WinNcc.Installer.CommonControls.Tests
{
    using Xunit;

    public class DelegateCommandTests
    {
        [Fact]
        public void DelegatesDecideAndRunWithTheParameter()
        {
            object executedWith = null;
            // The predicate accepts only strings, so "window" is allowed and null is refused.
            var command = new DelegateCommand(o => executedWith = o, o => o is string);

            Assert.True(command.CanExecute("window"));
            Assert.False(command.CanExecute(null));
            command.Execute("window");
            Assert.Equal("window", executedWith);
        }

        [Fact]
        public void WithoutDelegatesItCanExecuteAndDoesNothing()
        {
            var command = new DelegateCommand();

            Assert.True(command.CanExecute(null));
            // Only checks that Execute with no delegate does not throw.
            command.Execute(null);
        }
    }
}
