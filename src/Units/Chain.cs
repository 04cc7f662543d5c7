namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// Units of Length, Mass etc. taking part in calculations
	/// </summary>
	public class Chain : ExpressionUnit
	{
		#region Constructors (1) 

		/// <summary>
		/// 66 feet: 66 × 0.3048 = 20.1168 m.
		/// </summary>
		public Chain()
			: base(ExpressionUnitId.Chain, "ch", 20.1168M)
		{
		}

		#endregion Constructors 
	}
}
