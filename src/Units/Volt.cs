using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Volt : ExpressionUnit{
        public Volt()
            : base("Volt", "V", 1m)
        {
            List<string> by = new List<String>() { "Meter", "Meter", "Kilogram" };
            List<string> violate = new List<String>() { "Second", "Second", "Second", "Ampere" };
            Structure = new ExpressionUnitStructure(by, violate);
            IsTrial = false;
        }
    }
}
