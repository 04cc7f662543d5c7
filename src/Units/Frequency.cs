/*
 * Defines the Frequency group: four units and a Structure with an empty numerator (the null
 * becomes an empty list) and Time in the denominator.
 */
using System.Collections.Generic;
using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Frequency : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Frequency constructor
		/// </summary>
		public Frequency()
			: base(ExpressionUnitGroupId.Frequency, AppResources.Frequency)
		{
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.Hertz]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.MegaHertz]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.GigaHertz]);
			Units.Add(ExpressionUnit.Items[ExpressionUnitId.MilliHertz]);
			// A structure of Time alone in the denominator matches here. Frequency times Time
			// cancels to nothing, so FindByStructure returns NoUnitGroup before it reaches the
			// loop.
			Structure = new ExpressionUnitGroupStructure(
				null,
				new List<string> { BaseDimension.Time });
		}

		#endregion Constructors 
	}
}
