/*
 * Non-trial unit whose factor 0.000277777777777778 is 1/3600 of Degree's factor 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class AngleSecond : ExpressionUnit{
        public AngleSecond()
            : base("AngleSecond", "''", 0.000277777777777778m)
        {
            IsTrial = false;
        }
    }
}
