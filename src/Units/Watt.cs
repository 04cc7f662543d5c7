/*
 * Non-trial unit with factor 1: two "Meter" and "Kilogram" over three "Second".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Watt : ExpressionUnit{
        public Watt()
            : base("Watt", "W", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Meter", "Meter", "Kilogram" };
            List<string> denominatorUnitIds = new List<String>() { "Second", "Second", "Second" };
            // Joule's structure with one more "Second" below; KiloWatt scales the factor by 1000.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
