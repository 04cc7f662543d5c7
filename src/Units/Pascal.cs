/*
 * Non-trial unit, text "PA", factor 1, structure "Kilogram" over two "Second" and one "Meter".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Pascal : ExpressionUnit{
        public Pascal()
            : base("Pascal", "PA", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Kilogram" };
            List<string> denominatorUnitIds = new List<String>() { "Second", "Second", "Meter" };
            // Atmosphere, Bar and KiloPascal factors are plain multiples of this factor 1.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
