using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Newton : ExpressionUnit{
        public Newton()
            : base("Newton", "N", 1m)
        {
            List<string> by = new List<String>() { "Meter", "Kilogram" };
            List<string> violate = new List<String>() { "Second", "Second" };
            Structure = new ExpressionUnitStructure(by, violate);
            IsTrial = false;
        }
    }
}
