using Blackboard_Calculator_WP7.TextResources;

namespace Blackboard_Calculator_WP7.Units
{
	/// <summary>
	/// ExpressionUnitGroup
	/// </summary>
	public class Magnetism : ExpressionUnitGroup
	{
		#region Constructors (1) 

		/// <summary>
		/// Magnetism constructor
		/// </summary>
		public Magnetism()
			: base(ExpressionUnitGroupId.Magnetism, AppResources.Magnetism)
		{
		}

		#endregion Constructors 
	}
}
