/*
 * Non-trial unit whose factor 0.00056826125 is GallonUK's 0.00454609 divided by 8.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class PintUK : ExpressionUnit{
        public PintUK()
            : base("PintUK", "pt(UK)", 0.00056826125m)
        {
            IsTrial = false;
        }
    }
}
