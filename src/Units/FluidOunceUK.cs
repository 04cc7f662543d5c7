/*
 * Non-trial unit whose factor 0.0000284130625 is PintUK's 0.00056826125 divided by 20.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class FluidOunceUK : ExpressionUnit{
        public FluidOunceUK()
            : base("FluidOunceUK", "fl oz(UK)", 0.0000284130625m)
        {
            IsTrial = false;
        }
    }
}
