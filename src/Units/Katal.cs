using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class Katal : ExpressionUnit{
        public Katal()
            : base("Katal" , "kat", 1m)
        {
            List<string> by = new List<String>() { "Mole" };
            List<string> violate = new List<String>() { "Second" };
            Structure = new ExpressionUnitStructure(by, violate);
            IsTrial = false;
        }
    }
}
