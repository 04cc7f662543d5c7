/*
 * Non-trial unit whose factor 0.000473176473 is half of QuartUS's 0.000946352946.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class PintUS : ExpressionUnit{
        public PintUS()
            : base("PintUS", "pt(US)", 0.000473176473m)
        {
            IsTrial = false;
        }
    }
}
