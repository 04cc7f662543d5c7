/*
 * Takes the first argument as a percentage of the second argument.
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
    public class Percentage : Operation
        {
        public Percentage()
            :
            base("Percentage", "%", "Perc", 2, 2, OperationLayouts.BeforeArguments)
            {
            // The percent argument is tied to the NoUnitGroup group, while the base value gets a
            // null group.
            Arguments.Add(new OperationArgument("Percent", null, ExpressionUnitGroup.Items["NoUnitGroup"]));
            Arguments.Add(new OperationArgument("From", null, null));
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // The percentage is divided by 100 before multiplying, so 15 and 200 give 0.15 * 200 =
            // 30. The order of the two arguments therefore matters.
            return argumentValues[0] / 100 * argumentValues[1];
            }
        }
    }
