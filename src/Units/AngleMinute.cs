/*
 * Non-trial unit whose factor 0.0166666666666667 is 1/60 of Degree's factor 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class AngleMinute : ExpressionUnit{
        public AngleMinute()
            : base("AngleMinute", "'", 0.0166666666666667m)
        {
            IsTrial = false;
        }
    }
}
