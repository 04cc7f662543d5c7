/*
 * Returns the remainder of dividing the first argument by the second, using C#'s floating-point %
 * operator.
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
    public class Modulus : Operation
        {
        public Modulus()
            :
            base("Modulus", "mod", "mod", 2, 2, OperationLayouts.BeforeArguments)
            {
            // The dividend comes first and the divisor second, both tied to the NoUnitGroup group.
            Arguments.Add(new OperationArgument("Divident", "dividend", ExpressionUnitGroup.Items["NoUnitGroup"]));
            Arguments.Add(new OperationArgument("Divisor", "divisor", ExpressionUnitGroup.Items["NoUnitGroup"]));
            ExcelEquivalent = "MOD";
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;
            // C# % keeps the sign of the dividend and works on fractions. For example, 7.5 % 2 is
            // 1.5 and -7 % 3 is -1. A zero divisor gives NaN rather than the error result.
            return argumentValues[0] % argumentValues[1];
            }

        }
    }
