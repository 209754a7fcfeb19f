/*
 * Empty base type; ShowIfAttribute derives from it.
 */
namespace NaughtyAttributes
{
	public class DrawConditionAttribute : NaughtyAttribute
	{
	}
}
