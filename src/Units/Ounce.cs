/*
 * Non-trial unit whose factor 0.028349523125 is Pound's 0.45359237 divided by 16.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Ounce : ExpressionUnit{
        public Ounce()
            : base("Ounce", "oz", 0.028349523125m)
        {
            IsTrial = false;
        }
    }
}
