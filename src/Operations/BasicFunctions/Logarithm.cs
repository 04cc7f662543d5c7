/*
 * Computes the logarithm of a number in a given base, with the base as the first argument and the
 * number as the second.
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
    public class Logarithm : Operation
        {
        public Logarithm()
            :
            base("Logarithm", "log", "log", 2, 2, OperationLayouts.BeforeArguments)
            {
            // The argument order is base first and number second, both tied to the NoUnitGroup
            // group, and Perform relies on that order.
            Arguments.Add(new OperationArgument("Base", "base", ExpressionUnitGroup.Items["NoUnitGroup"]));
            Arguments.Add(new OperationArgument("Number", "number", ExpressionUnitGroup.Items["NoUnitGroup"]));
            ExcelEquivalent = "LOG";
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // Math.Log takes the number first and the base second, so the arguments are swapped
            // here. Base 2 with number 8 gives 3, and a base of 1 or a non-positive value gives
            // NaN or infinity.
            return Math.Log(argumentValues[1], argumentValues[0]);
            }


        }
    }
