using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Framework.Assets;
using Framework.Common;
using Framework.Popups;
using Framework.Popups.Message;
using Framework.Utils;
using Game.Data;
using Game.Lobby;
using Game.Popups;
using PlayerIOClient;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LobbyTests : TestScene
    {
        private GameObject _lobby;

        private void OpenLobby()
        {
            StartServer();
            File.WriteAllText(Path.Combine(DataFolder, "users.json"), $"[{{\"id\":41,\"username\":\"Lobbyist\",\"password\":\"{MiscUtils.MD5String("pw")}\"}}]");
            PlayerPrefs.SetString("username", "Lobbyist");
            PlayerPrefs.SetString("password", "pw");
            PlayerPrefs.SetInt("autoLogin", 1);
            Page("pages/Lobby.prefab", typeof(ActiveRoomsVM), typeof(LobbyVM), typeof(LatestModelsActivityVM));
            var main = StartGame();
            FramesUntil(() => main.transform.childCount > 0 && main.GetComponentInChildren<ActiveRoomsVM>().S != null);
            _lobby = main.transform.GetChild(0).gameObject;
        }

        private List<RoomInfo> Refresh(string filter = null)
        {
            var vm = _lobby.GetComponent<ActiveRoomsVM>();
            Invoke(vm, "RefreshRooms");
            if (filter != null)
            {
                Set(vm, "Filter", filter);
                Invoke(vm, "ApplyFilter");
            }
            return Value<List<RoomInfo>>(vm, "Rooms");
        }

        private static List<string> Ids(List<RoomInfo> rooms) => rooms.Select(r => r.Id).ToList();

        [Fact]
        public void RefreshRoomsListsGameRoomsNewestFirstAndApplyFilterKeepsMatches()
        {
            OpenLobby();
            var mine = new Client(42, "Maker").CreateRoom("UB2_v10", "Fresh table", "");
            var other = new Client(42, "Maker").CreateRoom("Other_v1", "Fresh other", "");
            var ids = Ids(Refresh());

            Assert.DoesNotContain(other, ids);
            var order = new[] { mine, "league", "skirmish", "practice" };
            Assert.Equal(order, ids.Intersect(order));
            Assert.Equal(new[] { "skirmish" }, Ids(Refresh("SKIRMISH")));
        }

        [Fact]
        public void RoomListHidesTheLobbyFiltersOnPlayersKeepsUndatedRoomsAndPromptsAFailedList()
        {
            OpenLobby();
            var vm = _lobby.GetComponent<ActiveRoomsVM>();
            var player = new Client(43, "Quillon").CreateRoom("UB2_v10", "Tavern", "");
            var rooms = (IDictionary)typeof(Client).GetField("_rooms", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            rooms["undated"] = new Room("undated", "UB2_v10", new Dictionary<string, string> { { "name", "Undated" }, { "playersNames", "!Old" }, { "password", "" } });
            var all = Refresh("");

            Assert.Contains("LobbyUB2_v10", Ids(Value<List<RoomInfo>>(vm, "UnfilteredRooms")));
            Assert.DoesNotContain("LobbyUB2_v10", Ids(all));
            Assert.Equal("undated", Ids(all).Last());
            Assert.Equal(new[] { "league", "skirmish", "practice" }, Ids(all).Intersect(new[] { "practice", "skirmish", "league" }));
            Assert.False(Value<bool>(vm, "NoRoomsFound"));
            Assert.Equal(new[] { player }, Ids(Refresh("  qUILLON ")));
            Assert.Equal(new[] { "undated" }, Ids(Refresh("undated")));
            Assert.Empty(Refresh("no such room"));
            Assert.True(Value<bool>(vm, "NoRoomsFound"));

            Locator.Get<IDataService>().UserData = null;
            Invoke(vm, "RefreshRooms");
            Assert.Equal("Unexpected server error", Locator.Get<MessagePromptDeliveryService>().Model.Prompts.Last().Message);
            rooms.Remove("undated");
        }

        [Fact]
        public void JoinWithoutPasswordGoesToTableAndWithPasswordOpensThePasswordPopup()
        {
            OpenLobby();
            var open = new Client(44, "Hostess").CreateRoom("UB2_v10", "Open", "");
            var locked = new Client(44, "Hostess").CreateRoom("UB2_v10", "Locked", "secret");
            Resources.AddPrefab("popups/MatchPasswordPopup.prefab", new GameObject("MatchPasswordPopup"));
            var fired = 0;
            _lobby.GetComponent<LobbyVM>().Observables["GoToLobbyTrigger"].OnChange += () => fired++;
            var rooms = Refresh();
            MatchContainer Match(string id)
            {
                var match = Add<MatchContainer>(_lobby);
                Host.SetField(match, "_passwordPopup", new AssetSource("MatchPasswordPopup.prefab", "popups"));
                match.Model = rooms.First(r => r.Id == id);
                return match;
            }

            Invoke(Match(open), "_join");
            Assert.Equal(1, fired);
            Assert.Contains("Lobbyist", new Client(1, "x").ListRooms("UB2_v10").First(r => r.Id == open).RoomData["playersNames"]);

            Invoke(Match(locked), "_join");
            var popups = Locator.Get<IPopupsStackService>() as PopupsStackService;
            FramesUntil(() => popups.Model.Popups.Count > 0);
            var model = Assert.IsType<MatchPasswordModel>(popups.Model.Popups[0].Model);
            Assert.Equal((locked, "Locked", null), (model.RoomId, model.RoomName, model.Password));
            Assert.DoesNotContain("secret", rooms.First(r => r.Id == locked).RoomData.Values);
            Assert.Equal(1, fired);
        }

        [Fact]
        public void MatchContainerShowsTheHostFirstMarkedAndNamesStripped()
        {
            var match = Add<MatchContainer>();
            match.Model = new RoomInfo { Id = "r", RoomData = new Dictionary<string, string> { { "name", "N" }, { "date", "D" }, { "playersNames", "Bo$2b$1,!Al$0i$3ce" }, { "hasPassword", "false" } } };

            Assert.Equal("<sprite index=0><color=yellow>Alice</color>\nBob", Value<string>(match, "_playersNames"));
            Assert.False(Value<bool>(match, "_hasPassword"));
        }

        [Fact]
        public void LoadShowsTheLatestModelsFromTheServer()
        {
            OpenLobby();
            File.WriteAllText(Path.Combine(DataFolder, "models.json"), "[{\"id\":3,\"name\":\"Ogre\"},{\"id\":9,\"name\":\"Elf\"}]");
            var vm = _lobby.GetComponent<LatestModelsActivityVM>();
            Assert.False(Value<bool>(vm, "HasModels"));

            Invoke(vm, "Load");
            FramesUntil(() => Value<bool>(vm, "HasModels"));
            Assert.Equal(new[] { "Elf", "Ogre" }, Value<List<ModelDataModel>>(vm, "Models").Select(m => m.name));
        }
    }
}
