/*
 * Shared access to game data and the signed-in user, read through Locator.
 */
namespace Game.Data
{
    public interface IDataService
    {
        GameDataModel GameData { get; set; }
        UserDataModel UserData { get; set; }
    }
}
