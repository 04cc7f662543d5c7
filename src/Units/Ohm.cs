/*
 * Non-trial unit with factor 1: two "Meter" and "Kilogram" over three "Second" and two "Ampere".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Ohm : ExpressionUnit{
        public Ohm()
            : base("Ohm", "Ω", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Meter", "Meter", "Kilogram" };
            List<string> denominatorUnitIds = new List<String>() { "Second", "Second", "Second", "Ampere", "Ampere" };
            // Siemens swaps these two lists; Volt has one "Ampere" fewer below.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
