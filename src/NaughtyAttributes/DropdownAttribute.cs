/*
 * Field attribute that names, as a string, the member supplying dropdown values; the name is
 * stored unchecked.
 */
using System;
using UnityEngine;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class DropdownAttribute : DrawerAttribute
	{
		public string ValuesFieldName
		{
			get; private set;
		}

		public DropdownAttribute(string valuesFieldName)
		{
			ValuesFieldName = valuesFieldName;
		}
	}
}
