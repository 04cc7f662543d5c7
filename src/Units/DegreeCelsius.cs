/*
 * Non-trial unit with factor 1 and, unlike Kelvin and DegreeFahrenheit, no Addition set.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class DegreeCelsius : ExpressionUnit{
        public DegreeCelsius()
            : base("DegreeCelsius", "°C", 1m)
        {
            IsTrial = false;
        }
    }
}
