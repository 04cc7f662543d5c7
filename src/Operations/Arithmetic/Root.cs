/*
 * Takes the n-th root of the first argument, where the second argument gives n, by raising the
 * first to the power 1/n.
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
    public class Root : Operation
        {
        public Root()
            :
            base("Root", "root", "root", 2, 2, OperationLayouts.BeforeArguments)
            {
            Arguments.Add(new OperationArgument("Base", null, null));
            // The root degree is tied to the NoUnitGroup group, while the base value gets a null
            // group.
            Arguments.Add(new OperationArgument("Root", null, ExpressionUnitGroup.Items["NoUnitGroup"]));
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // The 1D literal makes the reciprocal floating-point division. Example: 27 and 3 give
            // roughly 3, with possible floating-point error. A negative base returns NaN even for
            // an odd root, and a degree of 0 produces an infinite exponent.
            return Math.Pow(argumentValues[0], 1D / argumentValues[1]);
            }

        }
    }
