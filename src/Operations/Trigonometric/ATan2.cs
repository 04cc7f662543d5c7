/*
 * Computes the angle of a point from two coordinates with Math.Atan2 and returns it in degrees.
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
    public class ATan2 : Operation
        {
        public ATan2()
            :
            base("ATan2", "atan2", "atan2", 2, 2, OperationLayouts.BeforeArguments)
            {
            // Both coordinates have no name and are tied to the NoUnitGroup group. Perform reads
            // the first as x and the second as y.
            Arguments.Add(new OperationArgument(null, null, ExpressionUnitGroup.Items["NoUnitGroup"]));
            Arguments.Add(new OperationArgument(null, null, ExpressionUnitGroup.Items["NoUnitGroup"]));
            ResultUnit = ExpressionUnit.Items["Degree"];
            UnitGroup = ExpressionUnitGroup.Items["Angle"];
            ExcelEquivalent = "ATAN2";
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // Math.Atan2 takes y before x, so the arguments are passed in reverse order. Arguments
            // 1, 1 give 45, and -1, 0 give 180, covering the full range from -180 to 180.
            return Math.Atan2(argumentValues[1], argumentValues[0]) * 180 / Math.PI;
            }
        }
    }
