/*
 * Divides the first argument by the second, and passes a single argument through unchanged.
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
    public class Division : Operation
        {
        public Division()
            :
            base("Division", "/", "Div", 1, 2, OperationLayouts.BetweenArguments)
            {
            // This sets Priority to 4, compared with 3 for Multiplication and 2 for Subtraction in
            // these operations.
            Priority = 4;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // With only one argument there is no divisor, so that value becomes the result.
            if (argumentValues.Count < 2)
                return argumentValues[0];

            // A zero divisor returns the error result instead of the infinity that double division
            // would give. Otherwise 7 and 2 give 3.5.
            if (argumentValues[1] == 0)
                return Settings.ErrorResult;

            return argumentValues[0] / argumentValues[1];
            }

        }
    }
