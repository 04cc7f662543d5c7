using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class KilometerPerHour : ExpressionUnit{
        public KilometerPerHour()
            : base("KilometerPerHour", "km/h", 0.277777777777777m)
        {
            List<string> by = new List<String>() { "Kilometer" };
            List<string> violate = new List<String>() { "Hour" };
            Structure = new ExpressionUnitStructure(by, violate);
            IsTrial = false;
        }
    }
}
