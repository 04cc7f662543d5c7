/*
 * Non-trial unit listing "Kilometer" three times with null denominator; factor 1000000000 is 1000
 * cubed.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class CubicKilometer : ExpressionUnit{
        public CubicKilometer()
            : base("CubicKilometer", "km³", 1000000000m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Kilometer", "Kilometer", "Kilometer" }, null);
            IsTrial = false;
        }
    }
}
