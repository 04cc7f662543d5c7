/*
 * Non-trial unit whose factor 1000000 is a million times Hertz's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class MegaHertz : ExpressionUnit{
        public MegaHertz()
            : base("MegaHertz" , "MHz", 1000000m)
        {
            IsTrial = false;
        }
    }
}
