/*
 * Non-trial ExpressionUnit "FootPound", text "ft-lb", decimal factor 1.3558179483314.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class FootPound : ExpressionUnit{
        public FootPound()
            : base("FootPound", "ft-lb", 1.3558179483314m)
        {
            IsTrial = false;
        }
    }
}
