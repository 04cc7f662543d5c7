/*
 * Computes an ellipse's area as pi times the product of its two axis arguments.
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
    public class EllipseArea : Operation
        {
        public EllipseArea()
            :
            base("EllipseArea", "EllipseArea", "EllipseArea", 2, 2, OperationLayouts.BeforeArguments)
            {
            Arguments.Add(new OperationArgument("Axis1", "axis 1", ExpressionUnitGroup.Items["Length"]));
            Arguments.Add(new OperationArgument("Axis2", "axis 2", ExpressionUnitGroup.Items["Length"]));
            // Both axes are tied to the Length group, and the result is tied to the Area group.
            UnitGroup = ExpressionUnitGroup.Items["Area"];
            IsTrial = false;
            }

        public override object Perform(List<double> argumentValues)
            {
            if (argumentValues.Count < MinNumberOfArguments || argumentValues.Count > MaxNumberOfArguments)
                return Settings.ErrorResult;

            // Nothing is halved here, so the two inputs are taken as the semi-axes. For 3 and 2
            // the result is about 18.85.
            return Math.PI * argumentValues[0] * argumentValues[1];
            }

        }
    }
