/*
 * Non-trial ExpressionUnit "Biot", text "Bi", with decimal factor 10.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Biot : ExpressionUnit{
        public Biot()
            : base("Biot", "Bi", 10m)
        {
            IsTrial = false;
        }
    }
}
