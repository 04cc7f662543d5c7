/*
 * Non-trial unit with factor 1 whose structure is "Kilogram" over two "Second" and one "Ampere".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Tesla : ExpressionUnit{
        public Tesla()
            : base("Tesla", "T", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Kilogram" };
            List<string> denominatorUnitIds = new List<String>() { "Second", "Second", "Ampere" };
            // This equals Weber's structure with both "Meter" entries removed from the numerator.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
