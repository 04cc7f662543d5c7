using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Lux : ExpressionUnit{
        public Lux()
            : base("Lux" , "lx", 1m)
        {
            List<string> by = new List<String>() { "Candela" };
            List<string> violate = new List<String>() { "Meter", "Meter" };
            Structure = new ExpressionUnitStructure(by, violate);
            IsTrial = false;
        }
    }
}
