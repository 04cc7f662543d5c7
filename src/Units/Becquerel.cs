/*
 * Non-trial unit with factor 1 whose structure passes null as numerator and a single "Second" as
 * denominator, exactly as Hertz does.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Becquerel : ExpressionUnit{
        public Becquerel()
            : base("Becquerel" , "Bq", 1m)
        {
            List<String> denominatorUnitIds = new List<string>();
            denominatorUnitIds.Add("Second");
            Structure = new ExpressionUnitStructure(null, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
