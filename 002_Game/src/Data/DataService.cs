/*
 * Plain holder for the loaded game data and the signed-in user.
 */
namespace Game.Data
{
    public class DataService : IDataService
    {
        public GameDataModel GameData { get; set; }
        public UserDataModel UserData { get; set; }
    }
}
