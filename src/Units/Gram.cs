/*
 * Non-trial unit with factor 0.001, a thousandth of Kilogram's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Gram : ExpressionUnit{
        public Gram()
            : base("Gram", "g", 0.001m)
        {
            IsTrial = false;
        }
    }
}
