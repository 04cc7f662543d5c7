/*
 * Non-trial unit with factor 1: two "Meter" and "Kilogram" over two "Second" and one "Ampere".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Weber : ExpressionUnit{
        public Weber()
            : base("Weber" , "Wb", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Meter", "Meter", "Kilogram" };
            List<string> denominatorUnitIds = new List<String>() { "Second", "Second", "Ampere" };
            // Volt's structure with one "Second" fewer below; Tesla drops both "Meter" entries.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
