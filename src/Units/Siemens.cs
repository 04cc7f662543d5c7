using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Siemens : ExpressionUnit{
        public Siemens()
            : base("Siemens", "S", 1m)
        {
            List<string> by = new List<String>() { "Second", "Second", "Second", "Ampere", "Ampere" };
            List<string> violate = new List<String>() { "Kilogram", "Meter", "Meter" };
            Structure = new ExpressionUnitStructure(by, violate);
            IsTrial = false;
        }
    }
}
