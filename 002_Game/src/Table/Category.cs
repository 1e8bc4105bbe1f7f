/*
 * Eight table categories, valued 0 to 7; a default Category value is Walls.
 */
namespace Game.Table
{
	public enum Category
	{
		Walls,
		Hills,
		Plants,
		Relics,
		Water,
		Rocks,
		Various,
		Buildings
	}
}
