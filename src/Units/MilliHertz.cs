/*
 * Non-trial unit whose factor 0.001 is a thousandth of Hertz's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class MilliHertz : ExpressionUnit{
        public MilliHertz()
            : base("MilliHertz" , "mHz", 0.001m)
        {
            IsTrial = false;
        }
    }
}
