/*
 * Non-trial unit listing "Foot" twice; factor 0.09290304 is FootPerSecond's 0.3048 squared.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class SquareFoot : ExpressionUnit{
        public SquareFoot()
            : base("SquareFoot", "ft²", 0.09290304m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Foot", "Foot" }, null);
            IsTrial = false;
        }
    }
}
