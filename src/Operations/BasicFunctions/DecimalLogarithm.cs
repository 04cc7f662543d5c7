/*
 * Computes the base-10 logarithm of its single argument with Math.Log10.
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
    public class DecimalLogarithm : Operation
        {
        public DecimalLogarithm()
            :
            base("DecimalLogarithm", "log10", "log10", 1, 1, OperationLayouts.BeforeArguments)
            {
            // The argument has no name and is tied to the NoUnitGroup group.
            Arguments.Add(new OperationArgument(null, null, ExpressionUnitGroup.Items["NoUnitGroup"]));
            ExcelEquivalent = "LOG10";
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // Example: 1000 gives 3. Zero gives negative infinity and negative inputs give NaN,
            // and those values are returned as they are rather than as the error result.
            return Math.Log10(argumentValues[0]);
            }
        }
    }
