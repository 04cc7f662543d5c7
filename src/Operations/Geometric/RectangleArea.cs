/*
 * Computes a rectangle's area as width multiplied by length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.IO.IsolatedStorage;
using Blackboard_Calculator_WP7.BusinessLogic;
using Blackboard_Calculator_WP7.Units;
using Blackboard_Calculator_WP7.Operations;

namespace Blackboard_Calculator_WP7.Operations
    {
    public class RectangleArea : Operation
        {
        public RectangleArea()
            :
            base("RectangleArea", "RectangleArea", "RectangleArea", 2, 2, OperationLayouts.BeforeArguments)
            {
            Arguments.Add(new OperationArgument("Width", "width", ExpressionUnitGroup.Items["Length"]));
            Arguments.Add(new OperationArgument("Length", "length", ExpressionUnitGroup.Items["Length"]));
            // Both dimensions are tied to the Length group, and the result is tied to the Area
            // group.
            UnitGroup = ExpressionUnitGroup.Items["Area"];
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // Multiplication is commutative, so swapping width and length does not change the
            // result. For example, 4 and 2.5 give 10.
            return argumentValues[0] * argumentValues[1];
            }

        }
    }
