/*
 * Non-trial unit whose factor 6.35029318 is 14 times Pound's 0.45359237.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Stone : ExpressionUnit{
        public Stone()
            : base("Stone", "st", 6.35029318m)
        {
            IsTrial = false;
        }
    }
}
