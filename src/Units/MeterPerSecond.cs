/*
 * Non-trial unit with factor 1 whose structure is one "Meter" over one "Second".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class MeterPerSecond : ExpressionUnit{
        public MeterPerSecond()
            : base("MeterPerSecond", "m/s", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Meter" };
            List<string> denominatorUnitIds = new List<String>() { "Second" };
            // MeterPerSquareSecond keeps this shape and adds another "Second" below.
            Structure =new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
