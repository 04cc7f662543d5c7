/*
 * Non-trial unit whose factor 0.01 is ten times Gram's 0.001.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Dekagram : ExpressionUnit{
        public Dekagram()
            : base("Dekagram", "dag", 0.01m)
        {
            IsTrial = false;
        }
    }
}
