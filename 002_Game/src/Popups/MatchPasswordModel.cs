/*
 * Settable holder of a room's id, name and password.
 */
namespace Game.Popups
{
    public class MatchPasswordModel
    {
        public string RoomId { get; set; }
        public string RoomName { get; set; }
        public string Password { get; set; }
    }
}
