using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class FootPerSecond : ExpressionUnit{
        public FootPerSecond()
            : base("FootPerSecond", "ft/s", 0.3048m)
        {
            List<string> by = new List<String>() { "Foot" };
            List<string> violate = new List<String>() { "Second" };
            Structure = new ExpressionUnitStructure(by, violate);
            IsTrial = false;
        }
    }
}
