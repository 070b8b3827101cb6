/*
 * Checks that Command raises CanExecuteChanged only when its predicate's answer changes, not on
 * every RaiseCanExecuteChanged call.
 */
using Xunit;

namespace MultiLang.Tests
{
    public class CommandTests
    {
        [Fact]
        public void CanExecuteChangedIsRaisedOnlyWhenThePredicateFlips()
        {
            var opened = false;
            var raised = 0;
            var command = new Command(() => { }, () => opened);
            command.CanExecuteChanged += (sender, e) => raised++;

            // With opened still false the answer matches the starting one, so nothing is raised;
            // after the flip, two calls raise exactly once.
            command.RaiseCanExecuteChanged();
            Assert.Equal(0, raised);
            opened = true;
            command.RaiseCanExecuteChanged();
            command.RaiseCanExecuteChanged();
            Assert.Equal(1, raised);
            Assert.True(command.CanExecute);
        }
    }
}
