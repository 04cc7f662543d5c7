/*
 * Non-trial unit, text "cal(E)", factor 4.1868, a thousandth of KiloCalorie's.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Calorie : ExpressionUnit{
        public Calorie()
            : base("Calorie", "cal(E)", 4.1868m)
        {
            IsTrial = false;
        }
    }
}
