/*
 * Non-trial unit with factor 1 whose structure is two "Meter" and "Kilogram" over two "Second".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Joule : ExpressionUnit{
        public Joule()
            : base("Joule", "J", 1m)
        {
            List<string> numeratorUnitIds = new List<String>()
            {
                "Meter",
                "Meter",
                "Kilogram"
            };
            List<string> denominatorUnitIds = new List<String>() { "Second", "Second" };
            // This is Newton's structure with one more "Meter" on top; Watt adds a "Second" below
            // it.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
