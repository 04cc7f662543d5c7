/*
 * Non-trial unit with factor 0.000946352946, twice PintUS's 0.000473176473.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class QuartUS : ExpressionUnit{
        public QuartUS()
            : base("QuartUS", "quarts(US)", 0.000946352946m)
        {
            IsTrial = false;
        }
    }
}
