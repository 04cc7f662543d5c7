/*
 * Non-trial ExpressionUnit "Galileo", text "gal(A)", decimal factor 0.01.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Galileo : ExpressionUnit{
        public Galileo()
            : base("Galileo", "gal(A)", 0.01m)
        {
            IsTrial = false;
        }
    }
}
