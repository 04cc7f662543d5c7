/*
 * Computes a triangle's area from its three side lengths using Heron's formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.IO.IsolatedStorage;
using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.Units;

namespace Blackboard_Calculator_WP7.Operations
    {
    public class HeronFormula : Operation
        {
        public HeronFormula()
            :
            base("HeronFormula", "HeronFormula", "HeronFormula", 3, 3, OperationLayouts.BeforeArguments)
            {
            Arguments.Add(new OperationArgument("Side1", "side 1", ExpressionUnitGroup.Items["Length"]));
            Arguments.Add(new OperationArgument("Side2", "side 2", ExpressionUnitGroup.Items["Length"]));
            Arguments.Add(new OperationArgument("Side3", "side 3", ExpressionUnitGroup.Items["Length"]));
            // All three sides are tied to the Length group, and the result is tied to the Area
            // group.
            UnitGroup = ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // s is half the perimeter. For sides 3, 4 and 5, s is 6.
            double s = (argumentValues[0] + argumentValues[1] + argumentValues[2]) / 2;
            // The area is the square root of s(s-a)(s-b)(s-c), so 3, 4, 5 gives sqrt(6*3*2*1) = 6.
            // Sides that cannot form a triangle, such as 1, 2, 10, make the product negative and
            // the result NaN.
            return Math.Sqrt(s*(s-argumentValues[0])*(s-argumentValues[1])*(s-argumentValues[2]));
            }

        }
    }
