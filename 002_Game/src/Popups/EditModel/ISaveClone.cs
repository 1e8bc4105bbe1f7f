/*
 * Declares one method taking an army id and name; implementers supply its behaviour.
 */
namespace Game.Popups.EditModel
{
	public interface ISaveClone
	{
		void SaveClone(int armyId, string armyName);
	}
}
