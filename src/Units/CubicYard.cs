/*
 * Non-trial unit listing "Yard" three times; factor 0.764554857984 is 0.9144 cubed, SquareYard's
 * being 0.9144 squared.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
    public class CubicYard : ExpressionUnit{
        public CubicYard()
            : base("CubcYard", "yd³", 0.764554857984m)
        {
            Structure = new ExpressionUnitStructure(new List<String>() { "Yard", "Yard", "Yard" }, null);
            IsTrial = false;
        }
    }
}
