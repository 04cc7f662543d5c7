/*
 * Non-trial unit whose factor 1000 is a thousand times Kilogram's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Tonne : ExpressionUnit{
        public Tonne()
            : base("Tonne", "t", 1000m)
        {
            IsTrial = false;
        }
    }
}
