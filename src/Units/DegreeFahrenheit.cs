/*
 * Non-trial unit with factor 0.5555555556, which is 5/9 rounded, plus an Addition.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class DegreeFahrenheit : ExpressionUnit{
        public DegreeFahrenheit()
            : base("DegreeFahrenheit", "°F", 0.5555555556m)
        {
            // -17.77777778 equals -32 × 5/9, rounded.
            Addition = -17.77777778m;
            IsTrial = false;
        }
    }
}
