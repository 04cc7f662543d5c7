/*
 * Non-trial unit with factor 1: three "Second" and two "Ampere" over "Kilogram" and two "Meter".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Siemens : ExpressionUnit{
        public Siemens()
            : base("Siemens", "S", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Second", "Second", "Second", "Ampere", "Ampere" };
            List<string> denominatorUnitIds = new List<String>() { "Kilogram", "Meter", "Meter" };
            // These are Ohm's lists swapped; Farad adds one more "Second" on top.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
