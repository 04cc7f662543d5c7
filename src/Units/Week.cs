/*
 * Non-trial unit whose factor 604800 is seven times Day's 86400.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Week : ExpressionUnit{
        public Week()
            : base("Week", "weeks", 604800m)
        {
            IsTrial = false;
        }
    }
}
