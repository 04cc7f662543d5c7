/*
 * Non-trial unit with factor 1 whose structure is two "Meter" over two "Second".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Sievert : ExpressionUnit{
        public Sievert()
            : base("Sievert" , "Sv", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Meter" , "Meter" };
            List<string> denominatorUnitIds = new List<String>() { "Second", "Second" };
            // Identical to Gray's structure and factor; only the base strings tell them apart.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
