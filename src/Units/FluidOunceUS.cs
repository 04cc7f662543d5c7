/*
 * Non-trial unit whose factor 0.0000295735295625 is PintUS's 0.000473176473 divided by 16.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class FluidOunceUS : ExpressionUnit{
        public FluidOunceUS()
            : base("FluidOunceUS", "fl oz(US)", 0.0000295735295625m)
        {
            IsTrial = false;
        }
    }
}
