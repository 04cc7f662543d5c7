/*
 * Non-trial unit with factor 0.01 whose structure is one "Centimeter" over one "Second".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class CentimeterPerSecond : ExpressionUnit{
        public CentimeterPerSecond()
            : base("CentimeterPerSecond", "cm/s", 0.01m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Centimeter" };
            List<string> denominatorUnitIds = new List<String>() { "Second" };
            // Same one-over-one shape as MeterPerSecond, whose factor is 1.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
