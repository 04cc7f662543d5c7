/*
 * Computes a circle's area from its radius as pi times the radius squared.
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
    public class CircleArea : Operation
        {
        public CircleArea()
            :
            base("CircleArea", "CircleArea", "CircleArea", 1, 1, OperationLayouts.BeforeArguments)
            {
            // The radius is tied to the Length group and the result to the Area group.
            Arguments.Add(new OperationArgument("Radius", "radius", ExpressionUnitGroup.Items["Length"]));
            UnitGroup = ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // The radius is squared before multiplying by pi, so 2 gives about 12.566. A negative
            // radius gives the same area as its absolute value.
            return Math.PI * (Math.Pow(argumentValues[0], 2));
            }
        }
    }
