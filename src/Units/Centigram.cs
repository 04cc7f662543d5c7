/*
 * Non-trial unit whose factor 0.00001 is Gram's 0.001 divided by 100.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Centigram : ExpressionUnit{
        public Centigram()
            : base("Centigram", "cg", 0.00001m)
        {
            IsTrial = false;
        }
    }
}
