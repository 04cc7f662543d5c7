using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class MeterPerSquareSecond : ExpressionUnit{
        public MeterPerSquareSecond()
            : base("MeterPerSquareSecond", "m/s²", 1m)
        {
            List<string> by = new List<String>() { "Meter" };
            List<string> violate = new List<String>() { "Second", "Second" };
            Structure = new ExpressionUnitStructure(by, violate);
            IsTrial = false;
        }
    }
}
