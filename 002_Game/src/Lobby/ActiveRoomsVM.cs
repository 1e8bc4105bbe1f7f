/*
 * Backs the lobby's list of open multiplayer rooms. The view model binds RefreshRooms and
 * ApplyFilter actions and exposes the room lists, filter text and an empty flag. The service
 * fetches rooms of type "UB2_v10", sorts them newest first by their "date" data, and keeps them as
 * UnfilteredRooms. It then filters them into Rooms and raises a model change so the view rebinds.
 * On a list error it logs the message and shows a localized server-error prompt.
 */
using Framework.Common;
using Framework.Common.Data;
using Framework.Common.Mvvm;
using Framework.Mvvm;
using Framework.Popups.Message;
using Framework.Text;
using Game.Data;
using Game.Multiplayer;
using Game.Popups;
using Game.Server;
using PlayerIOClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Game.Lobby
{
    public class ActiveRoomsVM : ViewModelService<ActiveRoomsModel, ActiveRoomsService>
    {
        protected override void OnServiceInitialized()
        {
            SetAction("RefreshRooms", () =>
            {
                S.RefreshRooms();
            });
            SetAction("ApplyFilter", ApplyFilter);
        }

        protected override void SetObservables()
        {
            SetList("Rooms", M?.Rooms);
            SetList("UnfilteredRooms", M?.UnfilteredRooms);
            Set("Filter", M?.Filter);
            Set("NoRoomsFound", M?.NoRoomsFound);
        }

        private void ApplyFilter()
        {
            // Copies the bound filter text into the model before the service filters, since the
            // service reads only the model.
            M.Filter = Get<string>("Filter");
            S.ApplyFilter();
        }
    }

    public class ActiveRoomsService : ModelService<ActiveRoomsModel>
    {
        public void RefreshRooms()
        {
            Locator.Get<IMultiplayerServerService>().ListRooms("UB2_v10", OnListSuccessCallback, OnListErrorCallback);
        }

        private void OnListSuccessCallback(RoomInfo[] rooms)
        {
            List<RoomInfo> roomInfosList = new List<RoomInfo>(rooms);
            // Sorting happens once per fetch; filtering later keeps this order.
            roomInfosList.Sort(RoomsSorter);
            Model.UnfilteredRooms = roomInfosList.ToArray();

            ApplyFilter();
        }

        /// <summary>
        /// Rooms with a "date" sort before rooms without one, and newer before older, because y is
        /// compared to x. Two undated rooms compare equal. A date not in DATE_FORMAT makes
        /// ParseExact throw.
        /// </summary>
        private int RoomsSorter(RoomInfo x, RoomInfo y)
        {
            if (x?.RoomData != null && x.RoomData.ContainsKey("date"))
            {
                if (y?.RoomData != null && y.RoomData.ContainsKey("date"))
                {
                    string DATE_FORMAT = "MMMM dd, yyyy - H:mm:ss";
                    var xDate = DateTime.ParseExact(x.RoomData["date"], DATE_FORMAT, CultureInfo.InvariantCulture);
                    var yDate = DateTime.ParseExact(y.RoomData["date"], DATE_FORMAT, CultureInfo.InvariantCulture);

                    return yDate.CompareTo(xDate);
                } else
                {
                    return -1;
                }
            }

            return y?.RoomData != null && y.RoomData.ContainsKey("date") ? 1 : 0;
        }

        private void OnListErrorCallback(PlayerIOError error)
        {
            Debug.LogError(error.Message);
            Locator.Get<MessagePromptDeliveryService>().Deliver(Languages.Words.unexpectedServerError.Localize());
        }

        public void ApplyFilter()
        {
            if (Model.UnfilteredRooms != null)
            {
                // A null filter becomes "", and Contains("") is true, so every room with a name
                // and player names is kept.
                Model.Filter = Model.Filter ?? "";
                var filter = Model.Filter.ToLowerInvariant().Trim();
                var list = new List<RoomInfo>();

                foreach (var room in Model.UnfilteredRooms)
                {
                    // Ignore the lobby room !
                    if (room.Id == "LobbyUB2_v10")
                        continue;

                    // Rooms with missing or null player names, or a null name, are never listed.
                    if (room.RoomData.ContainsKey("playersNames") && room.RoomData["playersNames"] != null)
                    {
                        // Case-insensitive substring match on the room name or the player names;
                        // for example, the filter " Bob " becomes "bob" and matches a player named
                        // "Bobby".
                        if (room.RoomData["name"] != null)
                        {
                            // filter by name and players
                            if (room.RoomData["name"].ToLowerInvariant().Contains(filter) || room.RoomData["playersNames"].ToLowerInvariant().Contains(filter))
                                list.Add(room);
                        }
                    }
                }

                // Rooms is only replaced once a fetch has filled UnfilteredRooms; the change is
                // raised either way.
                Model.Rooms = list.ToArray();
            }

            Model.RaiseChange();
        }
    }

    public class ActiveRoomsModel : ObservableModel
    {
        public RoomInfo[] Rooms { get; set; }
        public RoomInfo[] UnfilteredRooms { get; set; }
        public string Filter { get; set; }
        /// <summary>
        /// True only for an empty array; a null Rooms (before any fetch) gives false.
        /// </summary>
        public bool NoRoomsFound { get => Rooms?.Length == 0; }
    }
}
