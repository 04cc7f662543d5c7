/*
 * Computes a square's area from one side length.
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
    public class SquareArea : Operation
        {
        public SquareArea()
            :
            base("SquareArea", "SquareArea", "SquareArea", 1, 1, OperationLayouts.BeforeArguments)
            {
            Arguments.Add(new OperationArgument("Side", "side", ExpressionUnitGroup.Items["Length"]));
            // The side is tied to the Length group and the result to the Area group.
            UnitGroup = ExpressionUnitGroup.Items["Area"];
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // The area is the side squared with Math.Pow, so 3 gives 9. A negative side gives the
            // same area as its absolute value.
            return Math.Pow(argumentValues[0], 2);
            }

        }
    }
