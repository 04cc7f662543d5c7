/*
 * Computes a parallelogram's area as a side length multiplied by the height to that side.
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
    public class ParallelogramArea : Operation
        {
        public ParallelogramArea()
            :
            base("ParallelogramArea", "ParallelogramArea", "ParallelogramArea", 2, 2, OperationLayouts.BeforeArguments)
            {
            Arguments.Add(new OperationArgument("Side", "side", ExpressionUnitGroup.Items["Length"]));
            Arguments.Add(new OperationArgument("Height", "height", ExpressionUnitGroup.Items["Length"]));
            // The side and height are tied to the Length group, and the result is tied to the Area
            // group.
            UnitGroup = ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // The height is used directly, with no angle involved, so a side of 5 and a height of
            // 3 give 15.
            return argumentValues[0] * argumentValues[1];
            }

        }
    }
