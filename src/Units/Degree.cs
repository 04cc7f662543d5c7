/*
 * Non-trial unit with factor 1; AngleMinute, AngleSecond, Gradian and Radian factors are multiples
 * of it.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Degree : ExpressionUnit{
        public Degree()
            : base("Degree", "deg", 1m)
        {
            IsTrial = false;
        }
    }
}
