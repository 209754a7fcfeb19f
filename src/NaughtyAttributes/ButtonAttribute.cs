/*
 * Method attribute requesting an inspector button; Text holds an optional label, null when
 * omitted.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public class ButtonAttribute : DrawerAttribute
	{
		public string Text
		{
			get; private set;
		}

        public ButtonAttribute(string text = null)
		{
			Text = text;
		}
	}
}
