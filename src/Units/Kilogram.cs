/*
 * Non-trial unit with factor 1; many structures here list "Kilogram".
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Kilogram : ExpressionUnit{
        public Kilogram()
            : base("Kilogram", "kg", 1m)
        {
            IsTrial = false;
        }
    }
}
