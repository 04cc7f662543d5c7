/*
 * Non-trial ExpressionUnit "Mach", text "Ma", decimal factor 340.2933.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Mach : ExpressionUnit{
        public Mach()
            : base("Mach", "Ma", 340.2933m)
        {
            IsTrial = false;
        }
    }
}
