/*
 * Non-trial unit whose factor 1000000000 is a billion times Hertz's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class GigaHertz : ExpressionUnit{
        public GigaHertz()
            : base("GigaHertz" , "GHz", 1000000000m)
        {
            IsTrial = false;
        }
    }
}
