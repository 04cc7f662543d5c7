/*
 * Non-trial unit with factor 1 listing "Meter" twice and passing no denominator list.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class SquareMeter : ExpressionUnit{
        public SquareMeter()
            : base("SquareMeter", "m²", 1m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Meter", "Meter" }, null);
            IsTrial = false;
        }
    }
}
