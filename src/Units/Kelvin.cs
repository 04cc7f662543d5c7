/*
 * Non-trial unit with factor 1 and an Addition.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Kelvin : ExpressionUnit{
        public Kelvin()
            : base("Kelvin", "K", 1m)
        {
            // -273.15 is the only difference from DegreeCelsius, which has the same factor 1.
            Addition = -273.15m;
            IsTrial = false;
        }
    }
}
