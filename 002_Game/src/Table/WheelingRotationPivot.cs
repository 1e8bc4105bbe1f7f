/*
 * Pivot side encoded as a sign, so it can multiply offsets directly.
 */
namespace Game.Table
{
	public enum WheelingRotationPivot
	{
		/// <summary>
		/// Center gets the implicit value 0 as the first unassigned member, between Left and Right.
		/// </summary>
		Center,
		Left = -1,
		Right = 1
	}
}
