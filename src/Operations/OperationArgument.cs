/*
 * Bundles an operation argument's string id, its name inside the expression and its
 * ExpressionUnitGroup, settable at or after construction.
 */
using System;
using Blackboard_Calculator_WP7.Units;

namespace Blackboard_Calculator_WP7.Operations
{
    public class OperationArgument
    {
        public String Id { get; set; }
        public String NameInExpression { get; set; }
        public ExpressionUnitGroup UnitGroup { get; set; }

        /// <summary>
        /// Leaves Id, NameInExpression and UnitGroup null until they are assigned.
        /// </summary>
        public OperationArgument()
        {
        }
        public OperationArgument(String id, String nameInExpression, ExpressionUnitGroup unitGroup)
        {
            Id = id;
            NameInExpression = nameInExpression;
            UnitGroup = unitGroup;
        }
    }
}
