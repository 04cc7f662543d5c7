/*
 * Computes the arc sine of its single argument and returns the angle in degrees.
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
    public class ASin : Operation
        {
        public ASin()
            :
            base("ASin", "asin", "asin", 1, 1, OperationLayouts.BeforeArguments)
            {
            Arguments.Add(new OperationArgument(null, null, ExpressionUnitGroup.Items["NoUnitGroup"]));
            // The result is marked as degrees within the Angle group, which matches the conversion
            // done in Perform.
            ResultUnit = ExpressionUnit.Items["Degree"];
            UnitGroup = ExpressionUnitGroup.Items["Angle"];
            ExcelEquivalent = "ASIN";
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // Math.Asin returns radians, and multiplying by 180/pi converts them to degrees. For
            // example, 1 gives 90 and -1 gives -90, while inputs outside -1 to 1 give NaN.
            return Math.Asin(argumentValues[0]) * 180 / Math.PI; ;
            }
        }
    }
