/*
 * Non-trial unit listing "Inch" three times; factor 0.000016387064 is 0.0254 cubed, SquareInch's
 * being 0.0254 squared.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class CubicInch : ExpressionUnit{
        public CubicInch()
            : base("CubicInch", "in³", 0.000016387064m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Inch", "Inch", "Inch" }, null);
            IsTrial = false;
        }
    }
}
