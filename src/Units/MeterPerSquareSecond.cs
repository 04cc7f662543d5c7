/*
 * Non-trial unit with factor 1 whose structure is one "Meter" over "Second" listed twice.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class MeterPerSquareSecond : ExpressionUnit{
        public MeterPerSquareSecond()
            : base("MeterPerSquareSecond", "m/s²", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Meter" };
            List<string> denominatorUnitIds = new List<String>() { "Second", "Second" };
            // Listing "Second" twice gives the squared denominator, as "Meter" twice does in Lux.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
