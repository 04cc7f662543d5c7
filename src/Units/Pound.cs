/*
 * Non-trial unit with factor 0.45359237; Ounce, Stone and both tons are multiples of it.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Pound : ExpressionUnit{
        public Pound()
            : base("Pound", "lb", 0.45359237m)
        {
            IsTrial = false;
        }
    }
}
