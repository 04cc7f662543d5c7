/*
 * Returns the reciprocal 1/x of its single argument.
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
    public class Proportion : Operation
        {
        public Proportion()
            :
            base("Proportion", "1/x", "Prop", 1, 1, OperationLayouts.BeforeArguments)
            {
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // Double division does not throw on zero, so 0 yields positive infinity and -0 yields
            // negative infinity. An input of 4 gives 0.25.
            return 1 / argumentValues[0];
            }
        }
    }
