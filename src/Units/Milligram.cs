/*
 * Non-trial unit whose factor 0.000001 is a thousandth of Gram's 0.001.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Milligram : ExpressionUnit{
        public Milligram()
            : base("Milligram", "mg", 0.000001m)
        {
            IsTrial = false;
        }
    }
}
