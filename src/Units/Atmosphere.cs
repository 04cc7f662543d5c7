/*
 * Non-trial unit "Atmosphere", text "atm", factor 101325, that many times Pascal's 1.
 */
namespace Blackboard_Calculator_WP7.Units
{
    public class Atmosphere : ExpressionUnit{
        public Atmosphere()
            : base("Atmosphere", "atm", 101325m)
        {
            IsTrial = false;
        }
    }
}
