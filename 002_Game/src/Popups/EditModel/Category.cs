/*
 * Seven model categories for the edit-model popup, numbered 0 to 6 by declaration order.
 */
namespace Game.Popups.EditModel
{
	public enum Category
	{
		Warriors,
		Animals,
		Monsters,
		Weapons,
		Siege,
		Scenics,
		Various
	}
}
