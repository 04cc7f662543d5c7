/*
 * Non-trial unit with factor 1 listing "Meter" three times and no denominator list.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class CubicMeter : ExpressionUnit{
        public CubicMeter()
            : base("CubicMeter", "m³", 1m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Meter", "Meter", "Meter" }, null);
            IsTrial = false;
        }
    }
}
