namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// Units of Length, Mass etc. taking part in calculations
	/// </summary>
	public class Caliber : ExpressionUnit
	{
		#region Constructors (1) 

		/// <summary>
		/// One hundredth of an inch: 0.0254 / 100 = 0.000254 m.
		/// </summary>
		public Caliber()
			: base(ExpressionUnitId.Caliber, "cal(L)", 0.000254M)
		{
		}

		#endregion Constructors 
	}
}
