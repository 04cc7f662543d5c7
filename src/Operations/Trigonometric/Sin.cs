/*
 * Computes the sine of an angle given in degrees.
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
    public class Sin : Operation
        {
        public Sin()
            :
            base("Sin", "sin", "sin", 1, 1, OperationLayouts.BeforeArguments)
            {
            // The input is tied to the Angle group, and the result is tied to the NoUnitGroup
            // group.
            Arguments.Add(new OperationArgument(null, null, ExpressionUnitGroup.Items["Angle"]));
            UnitGroup = ExpressionUnitGroup.Items["NoUnitGroup"];
            ExcelEquivalent = "SIN";
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // The degrees are converted to radians before calling Math.Sin. For example, 30 gives
            // about 0.5 and 90 gives 1, and 180 gives a tiny value rather than exactly 0.
            return Math.Sin(argumentValues[0] * Math.PI / 180);
            }
        }
    }
