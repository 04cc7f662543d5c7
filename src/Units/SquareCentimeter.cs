/*
 * Non-trial unit listing "Centimeter" twice with null denominator; factor 0.0001 equals 0.01
 * squared.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class SquareCentimeter : ExpressionUnit{
        public SquareCentimeter()
            : base("SquareCentimeter", "cm²", 0.0001m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Centimeter", "Centimeter" }, null);
            IsTrial = false;
        }
    }
}
