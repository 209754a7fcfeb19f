/*
 * Field attribute whose condition names and operator decide whether a field is drawn. Reversed has
 * a protected setter so HideIfAttribute can invert it. One name becomes a one-element array
 * combined with And, and the params form keeps the given array.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class ShowIfAttribute : DrawConditionAttribute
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

		public ShowIfAttribute(string condition)
		{
			ConditionOperator = ConditionOperator.And;
			Conditions = new string[]
			{
				condition
			};
		}

		public ShowIfAttribute(ConditionOperator conditionOperator, params string[] conditions)
		{
			ConditionOperator = conditionOperator;
			Conditions = conditions;
		}
	}
}
