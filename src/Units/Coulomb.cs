/*
 * Non-trial unit with factor 1 built from "Second" and "Ampere" in the numerator and null for the
 * denominator.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Coulomb : ExpressionUnit{
        public Coulomb()
            : base("Coulomb", "C", 1m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Second", "Ampere" }, null);
            IsTrial = false;
        }
    }
}
