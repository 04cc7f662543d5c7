/*
 * Non-trial unit with factor 1 whose structure is one "Candela" over two "Meter".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Lux : ExpressionUnit{
        public Lux()
            : base("Lux" , "lx", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Candela" };
            List<string> denominatorUnitIds = new List<String>() { "Meter", "Meter" };
            // "Candela" matches the first base argument of the Candela unit.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
