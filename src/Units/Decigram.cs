/*
 * Non-trial unit whose factor 0.0001 is Gram's 0.001 divided by 10.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Decigram : ExpressionUnit{
        public Decigram()
            : base("Decigram", "dg", 0.0001m)
        {
            IsTrial = false;
        }
    }
}
