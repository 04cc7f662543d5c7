/*
 * Non-trial unit with factor 1; Lux lists "Candela" in its numerator.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Candela : ExpressionUnit{
        public Candela()
            : base("Candela" , "cd", 1m)
        {
            IsTrial = false;
        }
    }
}
