/*
 * Non-trial unit listing "Mile" twice; factor 2589988.110336 is 1609.344 squared.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class SquareMile : ExpressionUnit{
        public SquareMile()
            : base("SquareMile", "mi²", 2589988.110336m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Mile", "Mile" }, null);
            IsTrial = false;
        }
    }
}
