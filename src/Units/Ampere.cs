/*
 * Non-trial ExpressionUnit "Ampere" with factor 1; many structures here list "Ampere".
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Ampere : ExpressionUnit{
        public Ampere()
            : base("Ampere", "A", 1m)
        {
            IsTrial = false;
        }
    }
}
