/*
 * Non-trial unit listing "Centimeter" three times, once per power, with null denominator; factor
 * 0.000001 equals 0.01 cubed.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class CubicCentimeter : ExpressionUnit{
        public CubicCentimeter()
            : base("CubicCentimeter", "cm³", 0.000001m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Centimeter", "Centimeter", "Centimeter" }, null);
            IsTrial = false;
        }
    }
}
