/*
 * Subtracts every argument after the first from the first, and shows the operator between its
 * arguments.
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
    public class Subtraction : Operation
        {
        public Subtraction()
            : 
            base("Substraction", "-", "Sub", 1, Int32.MaxValue, OperationLayouts.BetweenArguments)
            {
            Priority = 2;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // The result starts at twice the first value because the loop also subtracts that
            // first value. For 10, 3, 2 this gives 20 - 10 - 3 - 2 = 5, and a single argument
            // returns itself.
            double result = 2 * argumentValues[0];

            foreach (var item in argumentValues)
                {
                result -= item;
                }

            return result;
            }

        }
    }
