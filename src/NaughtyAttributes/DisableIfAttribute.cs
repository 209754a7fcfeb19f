/*
 * Inverts EnableIfAttribute: takes the same arguments, passes them to the base, then sets Reversed
 * to true.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class DisableIfAttribute : EnableIfAttribute
	{
		public DisableIfAttribute(string condition) : base(condition)
		{
			Reversed = true;
		}

		public DisableIfAttribute(ConditionOperator conditionOperator, params string[] conditions) : base(conditionOperator, conditions)
		{
			Reversed = true;
		}
	}
}
