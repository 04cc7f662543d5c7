/*
 * Non-trial unit whose factor 907.18474 is 2000 times Pound's 0.45359237.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class ShortTon : ExpressionUnit{
        public ShortTon()
            : base("ShortTon", "short t", 907.18474m)
        {
            IsTrial = false;
        }
    }
}
