/*
 * Non-trial ExpressionUnit "Acre" with text "a" and decimal factor 4046.8564224.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Acres : ExpressionUnit{
        public Acres()
            : base("Acre", "a", 4046.8564224m)
        {
            IsTrial = false;
        }
    }
}
