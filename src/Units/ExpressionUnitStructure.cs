/*
 * Stores an expression's unit ids in a numerator list and a denominator list, and an id may appear
 * more than once in either. The methods cancel ids found on both sides, count shared ids between
 * two structures, and strip every copy of an id. ExpressionUnit.FindUnit ranks candidate units by
 * that shared-id count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Blackboard_Calculator_WP7.Units
{
	public class ExpressionUnitStructure
	{
		#region Constructors (2) 

		public ExpressionUnitStructure()
		{
			//units which are in numerator
			NumeratorUnitIds = new List<string>(); 
			//units which are in denominator
			DenominatorUnitIds = new List<string>();
		}

		public ExpressionUnitStructure(List<string> numeratorUnitIds, List<string> denominatorUnitIds)
			: this()
		{
			if (numeratorUnitIds != null)
			{
				NumeratorUnitIds.AddRange(numeratorUnitIds);
			}
			if (denominatorUnitIds != null)
			{
				DenominatorUnitIds.AddRange(denominatorUnitIds);
			}
		}

		#endregion Constructors 

		#region Properties (2) 

		/// <summary>
		/// units which are in numerator
		/// </summary>
		public List<string> NumeratorUnitIds { get; set; }

		/// <summary>
		/// units which are in denominator
		/// </summary>
		public List<string> DenominatorUnitIds { get; set; }

		#endregion Properties 

		#region Methods (5) 

		/// <summary>
		/// Each numerator id cancels one denominator copy: numerator [m, m, s] over [m] becomes [m,
		/// s] over []. The denominator is edited in place while the numerator is rebuilt, so the
		/// list being looped over is never changed.
		/// </summary>
		public void Simplify()
		{
			var newNumerator = new List<string>();

			foreach (var item in NumeratorUnitIds)
			{
				if (DenominatorUnitIds.Contains(item))
				{
					DenominatorUnitIds.RemoveAt(DenominatorUnitIds.IndexOf(item));
				}
				else
				{
					newNumerator.Add(item);
				}
			}

			NumeratorUnitIds = newNumerator;			
		}

		/// <summary>
		/// Intersect drops duplicates, so [m, m] against [m, m] counts 1, not 2. The numerator and
		/// denominator counts are added together.
		/// </summary>
		public static int FindIntersectionCount(ExpressionUnitStructure structure1, ExpressionUnitStructure structure2)
		{
			return structure1.NumeratorUnitIds.Intersect(structure2.NumeratorUnitIds).Count() + structure1.DenominatorUnitIds.Intersect(structure2.DenominatorUnitIds).Count();
		}

		public bool IsEmpty()
		{
			return NumeratorUnitIds.Count == 0 && DenominatorUnitIds.Count == 0;
		}

		/// <summary>
		/// remove all elements with specified groupId
		/// </summary>
		/// <param name="groupId"></param>
		public void RemoveGroup(string groupId)
		{
			while (NumeratorUnitIds.Contains(groupId))
			{
				NumeratorUnitIds.Remove(groupId);
			}

			while (DenominatorUnitIds.Contains(groupId))
			{
				DenominatorUnitIds.Remove(groupId);
			}
		}

		#endregion Methods 
	}
}
