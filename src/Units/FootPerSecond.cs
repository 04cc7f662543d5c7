/*
 * Non-trial unit with factor 0.3048 whose structure is one "Foot" over one "Second".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class FootPerSecond : ExpressionUnit{
        public FootPerSecond()
            : base("FootPerSecond", "ft/s", 0.3048m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Foot" };
            List<string> denominatorUnitIds = new List<String>() { "Second" };
            // CubicFoot and SquareFoot factors are the cube and square of this 0.3048.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
