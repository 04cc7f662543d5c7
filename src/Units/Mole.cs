/*
 * Non-trial unit with factor 1; Katal lists "Mole" in its numerator.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Mole : ExpressionUnit{
        public Mole()
            : base("Mole" , "mol", 1m)
        {
            IsTrial = false;
        }
    }
}
