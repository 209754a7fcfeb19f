// Stand-in for the pieces of the NaughtyAttributes plug-in that src/NaughtyAttributes/ lacks: the
// base attribute, BoxGroup, and the enums and interface its attributes name. They only mark
// fields and methods for the editor.
using System;
using System.Collections.Generic;

namespace NaughtyAttributes
{
	public abstract class NaughtyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class BoxGroupAttribute : NaughtyAttribute
	{
		public string Name
		{
			get; private set;
		}

		public BoxGroupAttribute(string name)
		{
			Name = name;
		}
	}

	public enum ConditionOperator
	{
		And
	}

	public enum ProgressBarColor
	{
		Blue
	}

	/// <summary>
	/// The entries of a DropdownList, whatever its value type.
	/// </summary>
	public interface IDropdownList : IEnumerable<KeyValuePair<string, object>>
	{
	}
}
