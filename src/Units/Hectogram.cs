/*
 * Non-trial unit whose factor 0.1 is a hundred times Gram's 0.001.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Hectogram : ExpressionUnit{
        public Hectogram()
            : base("Hectogram", "hg", 0.1m)
        {
            IsTrial = false;
        }
    }
}
