/*
 * The signed-in user's id and username, stored by LoginService.
 */
using System;

namespace Game.Data
{
    [Serializable]
    public class UserDataModel
    {
        public int id;
        public string username;
    }
}
