/*
 * Abstract, empty base from which the button, dropdown and slider attributes derive.
 */
namespace NaughtyAttributes
{
	public abstract class DrawerAttribute : NaughtyAttribute
	{
	}
}
