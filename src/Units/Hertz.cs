/*
 * Non-trial unit with factor 1 and one "Second" in the denominator; MegaHertz, GigaHertz and
 * MilliHertz scale this factor.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Hertz : ExpressionUnit{
        public Hertz()
            : base("Hertz" , "Hz", 1m)
        {
            List<String> denominatorUnitIds = new List<string>();
            denominatorUnitIds.Add("Second");
            // Null numerator, as Becquerel also passes.
            Structure = new ExpressionUnitStructure(null, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
