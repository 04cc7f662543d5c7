/*
 * Non-trial unit listing "Foot" three times; factor 0.028316846592 is FootPerSecond's 0.3048
 * cubed.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class CubicFoot : ExpressionUnit{
        public CubicFoot()
            : base("CubicFoot", "ft³", 0.028316846592m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Foot", "Foot", "Foot" }, null);
            IsTrial = false;
        }
    }
}
