/*
 * Non-trial unit, text "kPA", factor 1000, a thousand times Pascal's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class KiloPascal : ExpressionUnit{
        public KiloPascal()
            : base("KiloPascal", "kPA", 1000m)
        {
            IsTrial = false;
        }
    }
}
