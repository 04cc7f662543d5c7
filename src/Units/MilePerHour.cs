/*
 * Non-trial unit, one "Mile" over one "Hour"; factor 0.44704 is 1609.344 divided by 3600.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class MilePerHour : ExpressionUnit{
        public MilePerHour()
            : base("MilePerHour", "mph", 0.44704m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Mile" };
            List<string> denominatorUnitIds = new List<String>() { "Hour" };
            // SquareMile's factor 2589988.110336 is the square of that 1609.344.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
