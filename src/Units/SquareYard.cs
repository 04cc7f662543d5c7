/*
 * Non-trial unit listing "Yard" twice; factor 0.83612736 is 0.9144 squared.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class SquareYard : ExpressionUnit{
        public SquareYard()
            : base("SquareYard", "yd²", 0.83612736m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Yard", "Yard" }, null);
            IsTrial = false;
        }
    }
}
