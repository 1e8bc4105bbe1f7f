/*
 * View model for a single room entry in the lobby list, bound to a RoomInfo. On each model change
 * it copies the room id, name, date, formatted player names and password flag into observables.
 * Join either connects directly with an empty password or opens the password popup with the room
 * id and name. A successful join asks LobbyService to switch to the table, and a failed join does
 * nothing here.
 */
using Framework.Common;
using Framework.Common.Data;
using Framework.Mvvm;
using Framework.Popups;
using Framework.Text;
using Game.Multiplayer;
using Game.Popups;
using Game.Server;
using PlayerIOClient;
using System;
using UnityEngine;
using Words = Game.Languages.Words;

namespace Game.Lobby
{
    public class MatchContainer : ViewModel<RoomInfo>
    {
        [SerializeField] private Framework.Assets.AssetSource _passwordPopup;

        private Observable<string> _name;
        private Observable<string> _date;
        private Observable<string> _playersNames;
        private Observable<bool> _hasPassword;
        private ObservableAction _join;

        private string _roomId;

        public MatchContainer()
        {
            AddObservable(out _name);
            AddObservable(out _date);
            AddObservable(out _playersNames);
            AddObservable(out _hasPassword, false);

            // Join is wired in the constructor, so it is bound before any model is set.
            AddObservable(out _join).Value = Join;
        }

        protected override void OnModelChange()
        {
            _roomId = M.Id;
            // Expects the "name", "date", "playersNames" and "hasPassword" keys in the room data.
            _name.Value = M.RoomData["name"];
            _date.Value = M.RoomData["date"];
            _playersNames.Value = ParsePlayersNames(M.RoomData["playersNames"]);
            // Only the exact string "true" marks a room as password-protected.
            _hasPassword.Value = M.RoomData["hasPassword"] == "true";
        }

        private string ParsePlayersNames(string s)
        {
            string[] playersNames = s.Split(',');

            // Names containing "!" sort first; Array.Sort is unstable, so the order within each
            // group may change.
            Array.Sort(playersNames, (x, y) => { 
                if (x.Contains("!") && !y.Contains("!")) { return -1; }
                if (!x.Contains("!") && y.Contains("!")) { return 1; }
                return 0;
             } );

            string allNames = "";

            foreach (var playerName in playersNames)

            {
                // Strips the "!" marker and the tokens $0 to $3 before display.
                string newName = playerName.Replace("!", "").Replace("$0", "").Replace("$1", "").Replace("$2", "").Replace("$3", "");

                if(!string.IsNullOrEmpty(allNames))
                {
                    allNames += "\n";
                }

                // For example, "bob,alice!" gives "<sprite
                // index=0><color=yellow>alice</color>\nbob", one name per line.
                if (playerName.Contains("!"))
                {
                    allNames += "<sprite index=0>";
                    allNames += "<color=yellow>" + newName + "</color>";
                } else
                {
                    allNames += newName;
                }
            }

            return allNames;
        }

        private void Join()
        {
            if (!_hasPassword.Value)
            {
                Connect();
            } else
            {
                Locator.Get<IPopupsStackService>().AddPopup(_passwordPopup, new MatchPasswordModel() { RoomId = _roomId, RoomName = _name.Value });
            }
        }

        private void Connect()
        {
            // Used only for rooms without a password, so an empty password is sent.
            PlayerIOHelper.JoinRoom(_roomId, _name.Value, "", OnJoined);
        }

        private void OnJoined(bool joined)
        {
            if (joined)
            {
                Locator.Get<LobbyService>().GoToTable();
            }
        }
    }
}
