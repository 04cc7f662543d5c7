/*
 * Non-trial unit whose factor 0.0011365225 is GallonUK's 0.00454609 divided by 4.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class QuartUK : ExpressionUnit{
        public QuartUK()
            : base("QuartUK", "quarts(UK)", 0.0011365225m)
        {
            IsTrial = false;
        }
    }
}
