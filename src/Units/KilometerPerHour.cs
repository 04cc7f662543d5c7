/*
 * Non-trial unit, one "Kilometer" over one "Hour"; factor 0.277777777777777 is 1000 divided by
 * 3600, truncated.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class KilometerPerHour : ExpressionUnit{
        public KilometerPerHour()
            : base("KilometerPerHour", "km/h", 0.277777777777777m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Kilometer" };
            List<string> denominatorUnitIds = new List<String>() { "Hour" };
            // Same one-over-one shape as MeterPerSecond, whose factor is 1.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
