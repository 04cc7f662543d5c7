using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Electricity : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Electricity constructor
		/// </summary>
		public Electricity()
			: base(ExpressionUnitGroupId.Electricity, AppResources.Electricity)
		{
		}

		#endregion Constructors 
	}
}
