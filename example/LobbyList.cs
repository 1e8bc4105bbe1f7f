// The lobby's list and animator: a MatchContainer per room in "Rooms"; the table page on "GoToLobbyTrigger".
using System.Collections.Generic;
using Framework.Assets;
using Framework.Common;
using Game.Lobby;
using PlayerIOClient;
using UnityEngine;

namespace Example
{
    public class LobbyList : MonoBehaviour
    {
        public LobbyVM Lobby;
        public ActiveRoomsVM Rooms;
        public MatchContainer Item;

        private void Start()
        {
            // Fill runs on each change of the rooms list, OpenTable on each change of the lobby
            // trigger.
            Rooms.Observables["Rooms"].OnChange += Fill;
            Lobby.Observables["GoToLobbyTrigger"].OnChange += OpenTable;
        }

        private void Fill()
        {
            // Clears the last fill but keeps the Item template, since every match is cloned from
            // it.
            for (var i = transform.childCount - 1; i >= 0; i--)
                if (transform.GetChild(i) != Item.transform)
                    Destroy(transform.GetChild(i).gameObject);
            // A missing or non-List value fills nothing.
            foreach (var room in Rooms.Observables["Rooms"].GetValueObject() as List<RoomInfo> ?? [])
            {
                var match = Instantiate(Item, transform);
                match.name = "Match-" + room.Id;
                match.Model = room;
                // Clones copy the template's inactive state, so each one is switched on here.
                match.gameObject.SetActive(true);
            }
        }

        private void OpenTable()
        {
            // The table page is created beside the lobby page, under the same parent, and the
            // lobby page is then hidden.
            var page = transform.parent;
            Locator.Get<IAssetService>().CreateAssetAsync<GameObject>(new AssetSource("Table.prefab", "pages"), null, page.parent);
            page.gameObject.SetActive(false);
        }
    }
}
