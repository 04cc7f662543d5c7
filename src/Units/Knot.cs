/*
 * Non-trial ExpressionUnit "Knot", text "kt", decimal factor 0.514444444444444.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Knot : ExpressionUnit{
        public Knot()
            : base("Knot", "kt", 0.514444444444444m)
        {
            IsTrial = false;
        }
    }
}
