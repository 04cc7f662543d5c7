/*
 * Non-trial unit with factor 100000, a hundred times KiloPascal's 1000.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Bar : ExpressionUnit{
        public Bar()
            : base("Bar", "b", 100000m)
        {
            IsTrial = false;
        }
    }
}
