/*
 * Multiplies together every argument it is given and shows the operator between its arguments.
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
    public class Multiplication : Operation
        {
        public Multiplication()
            : base("Multiplication", "*", "Mul", 1, Int32.MaxValue, OperationLayouts.BetweenArguments)
            {
            // Priority 3 sits between Division's 4 and Subtraction's 2.
            Priority = 3;
            ExcelEquivalent = "PRODUCT";
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // The product starts at 1, the identity for multiplication, so the first factor passes
            // through unchanged. For 2, 3, 4 the result goes 2, 6, 24, and one argument returns
            // itself.
            double result = 1;

            foreach (var item in argumentValues)
                {
                result *= item;
                }

            return result;


            }

        }
    }
