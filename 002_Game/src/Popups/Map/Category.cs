/*
 * Four map popup categories, valued 0 to 3; a default Category value is Basic.
 */
namespace Game.Popups.Map
{
	public enum Category
	{
		Basic,
		Mine,
		Favourite,
		Search
	}
}
