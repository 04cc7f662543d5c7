/*
 * Non-trial unit listing "Millimeter" twice, null denominator; factor 0.000001 is 0.001 squared.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class SquareMillimeter : ExpressionUnit{
        public SquareMillimeter()
            : base("SquareMillimeter", "mm²", 0.000001m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Millimeter", "Millimeter" }, null);
            IsTrial = false;
        }
    }
}
