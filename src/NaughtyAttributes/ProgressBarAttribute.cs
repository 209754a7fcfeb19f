/*
 * Field attribute describing a progress bar: a label, the value treated as full and a colour. With
 * no arguments these are empty, 100 and blue.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class ProgressBarAttribute : DrawerAttribute
	{
		public string Name
		{
			get; private set;
		}

		public float MaxValue
		{
			get; private set;
		}

		public ProgressBarColor Color
		{
			get; private set;
		}

		public ProgressBarAttribute(string name = "", float maxValue = 100, ProgressBarColor color = ProgressBarColor.Blue)
		{
			Name = name;
			MaxValue = maxValue;
			Color = color;
		}
	}
}
