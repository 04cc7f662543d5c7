/*
 * Non-trial unit whose factor 0.9 is nine tenths of Degree's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Gradian : ExpressionUnit{
        public Gradian()
            : base("Gradian", "grad", 0.9m)
        {
            IsTrial = false;
        }
    }
}
