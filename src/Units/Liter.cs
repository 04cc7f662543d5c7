/*
 * Non-trial unit whose factor 0.001 is a thousandth of CubicMeter's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Liter : ExpressionUnit{
        public Liter()
            : base("Liter", "lt", 0.001m)
        {
            IsTrial = false;
        }
    }
}
