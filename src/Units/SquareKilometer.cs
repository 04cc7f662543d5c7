/*
 * Non-trial unit listing "Kilometer" twice, null denominator; factor 1000000 is 1000 squared.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class SquareKilometer : ExpressionUnit{
        public SquareKilometer()
            : base("SquareKilometer", "km²", 1000000m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Kilometer", "Kilometer" }, null);
            IsTrial = false;
        }
    }
}
