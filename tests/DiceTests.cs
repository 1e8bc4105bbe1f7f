/*
 * Drives the dice roller window and the dice statistics panel against a running room. Join starts
 * the server and the game, then connects a second client, bob, to the game's room. Each test then
 * reads the messages bob receives and checks the components' private fields. "Dice" messages carry
 * the user id at 0, the face count at 1 and a comma-separated result list at 2. "DirectionalDice"
 * messages carry an angle at 1 and a hit flag at 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Framework.Common;
using Game.Common.Data;
using Game.Data;
using Game.Multiplayer;
using Game.Table;
using PlayerIOClient;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DiceTests : TestScene
    {
        /// <summary>
        /// Returns bob's connection. By the time it returns, the local user is ann (id 7) and both
        /// sides are in the same room.
        /// </summary>
        private Connection Join()
        {
            StartServer();
            var main = StartGame();
            // Waits until the game's main object has at least one child before touching services
            // through the Locator.
            FramesUntil(() => main.transform.childCount > 0);
            // Sets the local user before the join. Rolls the game sends then carry id 7, and the
            // stats list names that player ann.
            Locator.Get<IDataService>().UserData = new UserDataModel { id = 7, username = "ann" };
            var bob = new Client(8, "bob");
            // The GUID makes the room name unique, so each test gets a fresh room.
            var room = bob.CreateRoom("UB2_v10", "dice " + Guid.NewGuid(), "");
            var joined = false;
            PlayerIOHelper.JoinRoom(room, "dice", "", j => joined = j);
            // The callback must already have run by the time PlayerIOHelper.JoinRoom returns, or
            // joined is still false here.
            Assert.True(joined);
            var connection = bob.JoinRoom(room, "");
            // One frame lets the join settle before the test sends or reads anything.
            Frames();
            return connection;
        }

        /// <summary>
        /// Drains bob's queue until a message of the given type turns up, and returns null once the
        /// queue is empty. Messages of other types are consumed and lost, so a later call for
        /// another type will not see them.
        /// </summary>
        private static Message Next(Connection c, string type)
        {
            while (c.TryReceive(out var m))
                if (m.Type == type)
                    return m;
            return null;
        }

        /// <summary>
        /// Splits the result list at position 2, so "3,1,6" gives [3, 1, 6]. An empty string would
        /// make int.Parse throw.
        /// </summary>
        private static int[] Results(Message m) => m.GetString(2).Split(',').Select(int.Parse).ToArray();

        [Fact]
        public void RollClampsFacesIsBusyUntilTheRoomAnswersAndDirectionalRollShowsAngleAndHit()
        {
            var bob = Join();
            var w = Add<DiceRollerWindow>();
            Frames();
            // 50 faces is out of range; the roll must lower the field to 20 before sending.
            Set(w, "_faces", 50);
            Value<PaginationModel>(w, "_diceAmountPagination").CurrentValue = 3;
            Invoke(w, "_roll");
            Assert.Equal(20, Value<int>(w, "_faces"));
            Assert.True(Value<bool>(w, "_busy"));
            var dice = Next(bob, "Dice");
            Assert.Equal(7, dice.GetInt(0));
            Assert.Equal(20, dice.GetInt(1));
            Assert.Equal(3, Results(dice).Length);
            // While _busy is set, a second roll sends nothing. The frame that follows lets the
            // room's answer clear the flag.
            Invoke(w, "_roll");
            Assert.Null(Next(bob, "Dice"));
            Frames();
            Assert.False(Value<bool>(w, "_busy"));

            var fired = 0;
            w.Observables["_directionalAngleTrigger"].OnChange += () => fired++;
            var seen = new HashSet<bool>();
            // Hit and miss come from the roll, so this repeats up to 100 times until both have
            // been seen. The final assert fails if they never are.
            for (var i = 1; i <= 100 && seen.Count < 2; i++)
            {
                Invoke(w, "_directionalRoll");
                Assert.True(Value<bool>(w, "_busy"));
                var d = Next(bob, "DirectionalDice");
                Frames();
                Assert.False(Value<bool>(w, "_busy"));
                Assert.Equal(d.GetInt(1), Value<int>(w, "_directionalAngle"));
                Assert.Equal(d.GetInt(1) + "°" + (d.GetBoolean(2) ? " and hit" : ""), Value<string>(w, "_directionText"));
                // The angle trigger fires exactly once per roll, so after roll i the count is i.
                Assert.Equal(i, fired);
                seen.Add(d.GetBoolean(2));
            }
            Assert.Equal(2, seen.Count);
        }

        [Fact]
        public void DiceStatsTalliesRollsPerPlayerAndFacesAndKeepsTogglesInPlayerPrefs()
        {
            var bob = Join();
            var multiplayer = Locator.Get<IMultiplayerServerService>();
            // Four rolls reach bob in this order: ann 6 faces, bob 6 faces, ann 4 faces, and user
            // 99 with 2 faces. The last tuple element in the table below indexes this order.
            multiplayer.SendMessage("Dice", 7, 6, 2);
            bob.Send("Dice", 8, 6, 3);
            multiplayer.SendMessage("Dice", 7, 4, 1);
            bob.Send("Dice", 99, 2, 1);
            var rolls = new List<Message>();
            for (Message m; (m = Next(bob, "Dice")) != null;)
                rolls.Add(m);
            Assert.Equal(4, rolls.Count);
            var stats = Add<DiceStats>();
            // The stats panel is added after the rolls, so its first frames must build the tally
            // from rolls already made.
            Frames(2);

            Assert.True(Value<bool>(stats, "_hasRolls"));
            var players = Value<List<PlayerRollerData>>(stats, "_playersRolls");
            // A user id with no known name is listed as "UserId: 99". Players appear in the order
            // of their first roll.
            Assert.Equal(new[] { "ann", "bob", "UserId: 99" }, players.Select(p => p.username));
            // Face counts are keyed in the order a player first rolled them: ann rolled 6 before
            // 4.
            Assert.Equal(new[] { 6, 4 }, players[0].diceRollOccurrences.Keys);
            Assert.Equal(new[] { 6 }, players[1].diceRollOccurrences.Keys);
            Assert.Equal(new[] { 2 }, players[2].diceRollOccurrences.Keys);
            foreach (var (player, faces, index) in new[] { (0, 6, 0), (1, 6, 1), (0, 4, 2), (2, 2, 3) })
            {
                var tally = players[player].diceRollOccurrences[faces];
                var results = Results(rolls[index]);
                Assert.Equal(results.Length, tally.amount);
                // Slot f-1 counts results equal to f. For example, results 3,3 on a 6-faced die
                // give amount 2 and occurrences [0,0,2,0,0,0].
                Assert.Equal(Enumerable.Range(1, faces).Select(f => results.Count(r => r == f)), tally.occurrences);
            }

            // Each tuple gives a toggle name, its PlayerPrefs key and its default. The field is
            // "_" plus the name with a lower-case first letter, and the action is "_toggle" plus
            // the name.
            foreach (var (name, key, was) in new[] { ("TallyUpDiceResults", DiceStatsModel.TALLY_UP_DICE_RESULTS, true),
                ("TallyDownDiceResults", DiceStatsModel.TALLY_DOWN_DICE_RESULTS, false), ("ShowDiceSum", DiceStatsModel.SHOW_DICE_SUM, false) })
            {
                Assert.Equal(was, Value<bool>(stats, "_" + char.ToLower(name[0]) + name[1..]));
                Invoke(stats, "_toggle" + name);
                Assert.Equal(!was, Value<bool>(stats, "_" + char.ToLower(name[0]) + name[1..]));
                // Toggling stores the new value, 1 for on and 0 for off. The -1 default makes a
                // missing key fail the assert.
                Assert.Equal(was ? 0 : 1, PlayerPrefs.GetInt(key, -1));
            }
        }

        [Fact]
        public void EmptyRollListHidesThePanelAndQuickRollsSendNothingWhileBusy()
        {
            var bob = Join();
            var stats = Add<DiceStats>();
            var w = Add<DiceRollerWindow>();
            // Forcing _hasRolls true shows that a frame with no rolls sets it back to false.
            Set(stats, "_hasRolls", true);
            Frames();
            Assert.False(Value<bool>(stats, "_hasRolls"));

            // Neither quick roll may send while busy. Only after _busy clears does each send ann's
            // id, 6 faces and 1 or 2 results.
            Set(w, "_busy", true);
            Invoke(w, "_roll_1d6");
            Invoke(w, "_roll_2d6");
            Assert.Null(Next(bob, "Dice"));
            Set(w, "_busy", false);
            foreach (var (action, count) in new[] { ("_roll_1d6", 1), ("_roll_2d6", 2) })
            {
                Invoke(w, action);
                var dice = Next(bob, "Dice");
                Assert.Equal(new[] { 7, 6 }, new[] { dice.GetInt(0), dice.GetInt(1) });
                Assert.Equal(count, Results(dice).Length);
            }
        }
    }
}
