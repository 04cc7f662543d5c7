using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Sievert : ExpressionUnit{
        public Sievert()
            : base("Sievert" , "Sv", 1m)
        {
            List<string> by = new List<String>() { "Meter" , "Meter" };
            List<string> violate = new List<String>() { "Second", "Second" };
            Structure = new ExpressionUnitStructure(by, violate);
            IsTrial = false;
        }
    }
}
