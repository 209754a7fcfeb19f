/*
 * Field attribute holding condition member names, how they combine, and a Reversed flag that
 * subclasses such as DisableIfAttribute set. One name becomes a one-element array combined with
 * And. The params form keeps the caller's array as it is, even when empty.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class EnableIfAttribute : DrawerAttribute
	{
		public string[] Conditions
		{
			get; private set;
		}

		public ConditionOperator ConditionOperator
		{
			get; private set;
		}

		public bool Reversed
		{
			get; protected set;
		}

		public EnableIfAttribute(string condition)
		{
			ConditionOperator = ConditionOperator.And;
			Conditions = new string[]
			{
				condition
			};
		}

		public EnableIfAttribute(ConditionOperator conditionOperator, params string[] conditions)
		{
			ConditionOperator = conditionOperator;
			Conditions = conditions;
		}
	}
}
