/*
 * Non-trial unit whose factor 57.2957795130823 is 180 divided by pi, rounded.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Radian : ExpressionUnit{
        public Radian()
            : base("Radian", "rad", 57.2957795130823m)
        {
            IsTrial = false;
        }
    }
}
