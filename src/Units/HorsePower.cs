/*
 * Non-trial ExpressionUnit "HorsePower", text "CV", decimal factor 735.49875.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class HorsePower : ExpressionUnit{
        public HorsePower()
            : base("HorsePower", "CV", 735.49875m)
        {
            IsTrial = false;
        }
    }
}
