/*
 * Non-trial unit whose factor 10000 is ten thousand times SquareMeter's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Hectare : ExpressionUnit{
        public Hectare()
            : base("Hectare", "ha", 10000m)
        {
            IsTrial = false;
        }
    }
}
