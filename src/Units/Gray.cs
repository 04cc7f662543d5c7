using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Gray : ExpressionUnit{
        public Gray()
            : base("Gray" , "Gy", 1m)
        {
            List<string> by = new List<String>() { "Meter" , "Meter" };
            List<string> violate = new List<String>() { "Second", "Second" };
            Structure = new ExpressionUnitStructure(by, violate);
            IsTrial = false;
        }
    }
}
