/*
 * Non-trial unit whose factor 86400 is 24 × 3600; Week uses seven times it.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Day : ExpressionUnit{
        public Day()
            : base("Day", "days", 86400m)
        {
            IsTrial = false;
        }
    }
}
