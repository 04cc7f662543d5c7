/*
 * Non-trial unit listing "Inch" twice with null denominator; factor 0.00064516 is 0.0254 squared.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class SquareInch : ExpressionUnit{
        public SquareInch()
            : base("SquareInch", "in²", 0.00064516m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Inch", "Inch" }, null);
            IsTrial = false;
        }
    }
}
