/*
 * Non-trial unit whose factor 1016.0469088 is 2240 times Pound's 0.45359237.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class LongTon : ExpressionUnit{
        public LongTon()
            : base("LongTon", "long t", 1016.0469088m)
        {
            IsTrial = false;
        }
    }
}
