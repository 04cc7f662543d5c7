using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Units
{
	public class ExpressionUnitGroupStructure
	{
		#region Constructors (2) 

		public ExpressionUnitGroupStructure()
		{
			//groups which are in numerator
			NumeratorGroupIds = new List<string>();
			//groups which are in denominator
			DenominatorGroupIds = new List<string>();
		}

		public ExpressionUnitGroupStructure(List<string> numeratorGroupIds, List<string> denominatorGroupIds)
			: this()
		{
			if (numeratorGroupIds != null)
			{
				NumeratorGroupIds.AddRange(numeratorGroupIds);
			}
			if (denominatorGroupIds != null)
			{
				DenominatorGroupIds.AddRange(denominatorGroupIds);
			}
		}

		#endregion Constructors 

		#region Properties (2) 

		/// <summary>
		/// groups which are in numerator
		/// </summary>
		public List<string> NumeratorGroupIds { get; set; }

		/// <summary>
		/// groups which are in denominator
		/// </summary>
		public List<string> DenominatorGroupIds { get; set; }

		#endregion Properties 

		#region Methods (3) 

		/// <summary>
		/// writes derived groups with the groups they are built of (Area = Length*Length)
		/// and cancels the groups which are both in numerator and denominator
		/// </summary>
		public void Simplify()
		{
			var numerator = new List<string>();
			var denominator = new List<string>();

			Expand(NumeratorGroupIds, numerator, denominator);
			Expand(DenominatorGroupIds, denominator, numerator);

			var newNumerator = new List<string>();

			foreach (var item in numerator)
			{
				if (denominator.Contains(item))
				{
					denominator.RemoveAt(denominator.IndexOf(item));
				}
				else
				{
					newNumerator.Add(item);
				}
			}

			NumeratorGroupIds = newNumerator;
			DenominatorGroupIds = denominator;
		}

		private static void Expand(List<string> groupIds, List<string> numerator, List<string> denominator)
		{
			foreach (var groupId in groupIds)
			{
				ExpressionUnitGroup group;
				if (ExpressionUnitGroup.Items.TryGetValue(groupId, out group) && group.Structure != null)
				{
					Expand(group.Structure.NumeratorGroupIds, numerator, denominator);
					Expand(group.Structure.DenominatorGroupIds, denominator, numerator);
				}
				else
				{
					numerator.Add(groupId);
				}
			}
		}

		/// <summary>
		/// remove all elements with specified groupId
		/// </summary>
		/// <param name="groupId"></param>
		public void RemoveGroup(string groupId)
		{
			NumeratorGroupIds.RemoveAll(item => item == groupId);
			DenominatorGroupIds.RemoveAll(item => item == groupId);
		}

		#endregion Methods 
	}
}
