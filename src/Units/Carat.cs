/*
 * Non-trial ExpressionUnit "Carat", text "ct", decimal factor 0.0002.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Carat : ExpressionUnit{
        public Carat()
            : base("Carat", "ct", 0.0002m)
        {
            IsTrial = false;
        }
    }
}
