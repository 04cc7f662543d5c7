using System.Linq;
using Blackboard_Calculator_WP7;
using Xunit;
using static Blackboard_Calculator.Tests.Phone;

namespace Blackboard_Calculator.Tests
{
    public class BoardTests
    {
        public BoardTests() { Reset(); }

        [Fact]
        public void KeyboardOperationsShowTheExpressionAndItsResult()
        {
            Play("tap board 40 60", "press 1", "press 2", "press +", "press 7");
            string screen = Screen();
            Assert.Contains("\"12\"", screen);
            Assert.Contains("\"+\"", screen);
            Assert.Contains("\"= 19\"", screen);
        }
    }
}
