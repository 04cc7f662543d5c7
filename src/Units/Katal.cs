/*
 * Non-trial unit with factor 1 whose structure is one "Mole" over one "Second".
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Katal : ExpressionUnit{
        public Katal()
            : base("Katal" , "kat", 1m)
        {
            List<string> numeratorUnitIds = new List<String>() { "Mole" };
            List<string> denominatorUnitIds = new List<String>() { "Second" };
            // The "Mole" string matches the first base argument the Mole unit passes.
            Structure = new ExpressionUnitStructure(numeratorUnitIds, denominatorUnitIds);
            IsTrial = false;
        }
    }
}
