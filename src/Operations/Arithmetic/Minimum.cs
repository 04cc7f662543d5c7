/*
 * Returns the smallest of one or more arguments by folding Math.Min over the list.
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
    public class Minimum : Operation
        {
        public Minimum()
            :
            base("Minimum", "Min", "Min", 1, int.MaxValue, OperationLayouts.BeforeArguments)
            {
            ExcelEquivalent = "MIN";
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // The running result is seeded with the first element, so the loop's first step
            // compares that element with itself and changes nothing. For 5, 2, 8 the result goes
            // 5, 2, 2.
            double result = argumentValues[0];


            foreach (var item in argumentValues)
                {
                // Math.Min returns NaN when either input is NaN, so a single NaN argument makes
                // the final result NaN.
                result = Math.Min(result, item);
                }

            return result;
            }

        }
    }
