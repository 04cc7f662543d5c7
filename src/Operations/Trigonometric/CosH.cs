/*
 * Computes the hyperbolic cosine of its single argument with no angle conversion.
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
    public class CosH : Operation
        {
        public CosH()
            :
            base("CosH", "cosh", "cosh", 1, 1, OperationLayouts.BeforeArguments)
            {
            // Both the input and the result are tied to the NoUnitGroup group, unlike Cos, which
            // takes an angle.
            Arguments.Add(new OperationArgument(null, null, ExpressionUnitGroup.Items["NoUnitGroup"]));
            UnitGroup = ExpressionUnitGroup.Items["NoUnitGroup"];
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // Example: 0 gives 1, and the value grows quickly in both directions, reaching
            // positive infinity for inputs beyond about ±710.
            return Math.Cosh(argumentValues[0]);
            }
        }
    }
