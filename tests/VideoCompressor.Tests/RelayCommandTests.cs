/*
 * Checks that CanExecute follows the given predicate and is true without one, and that Execute
 * passes its parameter to the action.
 */
using Xunit;

namespace VideoCompressor.Tests
{
    public class RelayCommandTests
    {
        [Fact]
        public void CanExecuteFollowsThePredicateAndExecuteRunsTheAction()
        {
            object seen = null;
            var command = new RelayCommand(parameter => seen = parameter, parameter => (int)parameter > 0);

            Assert.True(new RelayCommand(parameter => { }).CanExecute(null));
            Assert.True(command.CanExecute(1));
            Assert.False(command.CanExecute(0));
            command.Execute(5);
            Assert.Equal(5, seen);
        }
    }
}
