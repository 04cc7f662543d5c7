/*
 * Non-trial ExpressionUnit "Lumen", text "lm", factor 1, with no structure set.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Lumen : ExpressionUnit{
        public Lumen()
            : base("Lumen" , "lm", 1m)
        {
            IsTrial = false;
        }
    }
}
