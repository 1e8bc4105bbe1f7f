// The host: the first scene, the page templates, frames, typed lines as UI input. Args: [url] [username password].
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Framework;
using Framework.Assets;
using Framework.Common;
using Framework.Console;
using Framework.Data;
using Framework.Mvvm;
using Framework.Popups;
using Framework.Popups.Message;
using Framework.Tooltips;
using Framework.Touch;
using Game.InitialLoader;
using Game.Lobby;
using Game.Login;
using Game.Table;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Command grammar, printed at start and for any unknown non-empty command; &lt;obj&gt; is
        /// an object name or type name, as matched by Objects.
        /// </summary>
        private const string Help = "set <obj> <observable> <value> | do <obj> <action|trigger> [<json>] | pointer <x> <y> [down|up] | show [<obj>] | console <command> | quit";
        /// <summary>
        /// Root whose direct children are the pages; Report lists its active children.
        /// </summary>
        private static GameObject _main;
        /// <summary>
        /// How many prompts and popups Report has already printed, so that each report prints only
        /// later entries.
        /// </summary>
        private static int _prompts, _popups;
        /// <summary>
        /// Last printed page list; because it starts empty, the first non-empty list is printed.
        /// </summary>
        private static string _pages = "";

        public static void Main(string[] args)
        {
            // Three or more arguments store the login from the second and third and turn on auto
            // login; the first argument is the server URL.
            if (args.Length > 2)
            {
                PlayerPrefs.SetString("username", args[1]);
                PlayerPrefs.SetString("password", args[2]);
                PlayerPrefs.SetInt("autoLogin", 1);
            }
            // Filled by the reader thread and drained by the main loop, hence a concurrent queue.
            var lines = new ConcurrentQueue<string>();
            // Reads trimmed lines until quit, and end of input counts as quit; as a background
            // thread it does not keep the process alive.
            new Thread(() =>
            {
                for (var line = ""; line != "quit";)
                    lines.Enqueue(line = Console.ReadLine()?.Trim() ?? "quit");
            }) { IsBackground = true }.Start();
            // Go builds roots inactive, so Main's scripts wake only at SetActive below, after the
            // prefabs and the server URL are in place.
            Templates();
            if (args.Length > 0)
                Resources.Load<Settings>("Settings").ServerUrl = args[0];
            _main = Go("Main", null, typeof(Bootstrap), typeof(GameCustomServices), typeof(InitialPageLoader));
            // Centred at (960, 540) with a 1920 by 1080 size.
            Place(_main.transform, 960, 540, 1920, 1080);
            _main.SetActive(true);
            Console.WriteLine(Help);
            // Every 50 ms this runs the queued lines, then steps one 0.05 s frame and prints what
            // changed; a dequeued quit ends both loops.
            for (var line = ""; line != "quit"; Thread.Sleep(50))
            {
                while (lines.TryDequeue(out line) && line != "quit")
                {
                    Run(line);
                    // A pointer line ends the batch so that a frame sees that pointer state before
                    // the next line changes it; pointer down and then pointer up therefore land in
                    // separate frames.
                    if (line.StartsWith("pointer"))
                        break;
                }
                Host.Frame(0.05f);
                Report();
            }
            Host.Quit();
        }

        private static void Run(string line)
        {
            // Splits into at most four words, the last keeping the rest with its spaces, and adds
            // an empty word so that optional words read as empty: do Lobby Act {"a": 1} gives do,
            // Lobby, Act, {"a": 1} and "", and show gives show and "".
            var w = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
            try
            {
                if (w[0] == "set" && w.Length > 3)
                {
                    var o = Find(w[1], w[2]);
                    // Converts the text to the observable's value type: strings as they are, enums
                    // by case-insensitive name, and others with the invariant culture, so 1.5 sets
                    // a float to 1.5.
                    var t = o.GetValueType();
                    o.GetType().GetProperty("Value").SetValue(o, t == typeof(string) ? w[3]
                        : t.IsEnum ? Enum.Parse(t, w[3], true) : Convert.ChangeType(w[3], t, CultureInfo.InvariantCulture));
                }
                else if (w[0] == "do" && w.Length > 3)
                {
                    var o = Find(w[1], w[2]);
                    // Triggers are invoked; any other value is a delegate, called with no argument
                    // or with the JSON parsed into the type of its first parameter.
                    if (o is ObservableTrigger trigger)
                        trigger.Invoke();
                    else if (w[3] == "")
                        ((Action)o.GetValueObject())();
                    else
                    {
                        var action = (Delegate)o.GetValueObject();
                        // Builds FromJsonString for that parameter type at run time, since the
                        // type is known only from the delegate.
                        var parse = typeof(JSONParser).GetMethod(nameof(JSONParser.FromJsonString)).MakeGenericMethod(action.Method.GetParameters()[0].ParameterType);
                        action.DynamicInvoke(parse.Invoke(null, [w[3], true]));
                    }
                }
                else if (w[0] == "pointer" && w.Length > 3)
                {
                    // Positions use the invariant culture; down presses button 0, any other third
                    // word releases it, and no third word leaves it as it was.
                    Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
                    if (w[3] != "")
                        Input.SetMouseButton(0, w[3] == "down");
                }
                else if (w[0] == "show")
                    foreach (var b in Objects(w[1]))
                    {
                        Console.WriteLine($"{b.name} ({b.GetType().Name})");
                        // Observables and layout show only for a named object; with no name this
                        // filter drops every observable.
                        foreach (var (name, v) in b.Observables.Where(_ => w[1] != ""))
                        {
                            // Null triggers print as (trigger), and collections other than strings
                            // print as their item count, e.g. [3 items].
                            var value = v.GetValueObject() ?? (v is ObservableTrigger ? "(trigger)" : "null");
                            Console.WriteLine($"  {name} = {(value is IEnumerable e and not string ? $"[{e.Cast<object>().Count()} items]" : value)}");
                        }
                        if (w[1] != "")
                            Console.WriteLine(Layout(b));
                    }
                else if (w[0] == "console" && w.Length > 2)
                    GameConsole.Execute(line.Substring(7));
                else if (w[0] != "")
                    Console.WriteLine(Help);
            }
            catch (Exception e)
            {
                // Reflection calls wrap thrown errors, so the inner message is printed when there
                // is one; errors never stop the loop.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }

        /// <summary>
        /// FindObjectsOfType skips inactive objects; an empty name matches all of them, otherwise
        /// the object name or the type name must match.
        /// </summary>
        private static IEnumerable<ObservableBehaviour> Objects(string name) =>
            UnityEngine.Object.FindObjectsOfType<ObservableBehaviour>().Where(b => name == "" || b.name == name || b.GetType().Name == name);

        /// <summary>
        /// The first match that holds the observable wins; if none does, this throws and Run prints
        /// the error.
        /// </summary>
        private static Observable Find(string name, string observable) =>
            Objects(name).Select(b => b.Observables.GetValueOrDefault(observable)).FirstOrDefault(o => o != null)
            ?? throw new ArgumentException($"no active {name} with {observable}");

        // Where an object is drawn, and the text on it or under it.
        private static string Layout(Component c)
        {
            // Throws for a component without a RectTransform, and Run catches that.
            var r = (RectTransform)c.transform;
            var text = c.GetComponentInChildren<TMP_Text>();
            // Prints up to two decimals in the invariant culture, so 3 shows as 3 and 0.25 as
            // 0.25.
            return string.Create(CultureInfo.InvariantCulture, $"  position = ({r.position.x:0.##}, {r.position.y:0.##}), scale = {r.localScale.x:0.##}, size = ({r.sizeDelta.x:0.##}, {r.sizeDelta.y:0.##})")
                + (text != null ? $"\n  text = {text.text}" : "");
        }

        // Prints the new pages, prompts and popups.
        private static void Report()
        {
            // The active direct children of Main, in order and joined by commas; they are printed
            // only when this list changes.
            var pages = string.Join(", ", Enumerable.Range(0, _main.transform.childCount).Select(_main.transform.GetChild)
                .Where(p => p.gameObject.activeSelf).Select(p => p.name));
            if (pages != _pages)
                Console.WriteLine("[page] " + (_pages = pages));
            var prompts = Locator.Get<MessagePromptDeliveryService>().Model.Prompts;
            // Prints only prompts past the count already printed; if the list shrinks, nothing
            // prints and the count drops with it.
            foreach (var p in prompts.Skip(_prompts))
                Console.WriteLine($"[prompt] {p.Title}: {p.Message}" + (p.Block ? " (blocks)" : ""));
            _prompts = prompts.Count;
            // Popups are read only through the concrete PopupsStackService; any other
            // implementation gives an empty list.
            var popups = (Locator.Get<IPopupsStackService>() as PopupsStackService)?.Model.Popups ?? [];
            foreach (var p in popups.Skip(_popups))
                Console.WriteLine($"[popup] {p.GameObject.name} " + string.Join(", ", p.Model?.GetType().GetProperties().Select(i => i.Name + "=" + i.GetValue(p.Model)) ?? []));
            _popups = popups.Count;
        }

        private static void Templates()
        {
            // Each template is a root built inactive by Go and registered with Resources under a
            // path such as pages/Login.prefab.
            var login = Go("Login");
            Add<RegisterVM>(login);
            Resources.AddPrefab("pages/Login.prefab", login);
            var lobby = Go("Lobby");
            // The list sits on a Rooms child, and its view models sit on the lobby root.
            var list = Add<LobbyList>(lobby, "Rooms");
            list.Lobby = Add<LobbyVM>(lobby);
            list.Rooms = Add<ActiveRoomsVM>(lobby);
            Add<LatestModelsActivityVM>(lobby);
            // The Match child is the inactive template that LobbyList clones once per room and
            // keeps when it refills.
            list.Item = Add<MatchContainer>(list.gameObject, "Match");
            list.Item.gameObject.SetActive(false);
            // Host.SetField fills private fields by name, here with the password popup's asset
            // source.
            Host.SetField(list.Item, "_passwordPopup", new AssetSource("MatchPasswordPopup.prefab", "popups"));
            Resources.AddPrefab("pages/Lobby.prefab", lobby);
            var piece = Go("Piece");
            var label = Add<ElementNameLabel>(piece);
            Host.SetField(label, "_text", Add<TextMeshProUGUI>(label.gameObject));
            Host.SetField(label, "_bg", Add<SpriteRenderer>(label.gameObject));
            Host.SetField(label, "_colors", new[] { Color.red, Color.green });
            Resources.AddPrefab("table/Piece.prefab", piece);
            var table = Go("Table", null, typeof(ExtendedStandaloneInputModule), typeof(TableModelAdder));
            Place(table.transform, 0, 0, 1920, 1080);
            var parts = Add<TableComponents>(table);
            parts.Background = Add<SpriteRenderer>(table, "Background");
            Place(parts.Background.transform, 0, 0, 1920, 1080);
            var board = Go("Board", table);
            // TableModelAdder places drops in the space of Ground's parent, which is Board here,
            // and puts the pieces under TableElements.
            parts.Ground = Add<SpriteRenderer>(board, "Ground");
            parts.TableElements = Go("TableElements", board).transform;
            parts.SquaredLine = Go("SquaredLine", board).transform;
            Host.SetField(table.GetComponent<TableModelAdder>(), "_piecePrefab", piece);
            var dice = Go("DiceWindow", table, typeof(DiceRollerWindow), typeof(DiceStats));
            Place(dice.transform, 560, 240, 400, 300);
            var window = Add<DraggableWindow>(dice);
            // The resize handle is a child TouchManager placed at x 200 of the 400-wide window,
            // and _minMaxWidth gets 300 and 600.
            var resize = Add<TouchManager>(dice, "ResizeHandle");
            Place(resize.transform, 200, 0, 40, 300);
            resize.disablePointerExitHandler = true;
            Host.SetField(window, "_resizeTouchManager", resize);
            Host.SetField(window, "_minMaxWidth", new Vector2(300, 600));
            var scroll = Add<ScrollRect>(table, "ModelsList");
            Place(scroll.transform, 0, -440, 1920, 200);
            scroll.content = (RectTransform)Go("Content", scroll.gameObject).transform;
            // The content is 3000 wide, more than the 1920-wide view, so the list can scroll.
            Place(scroll.content, 540, 0, 3000, 200);
            var icon = Add<RawImage>(table, "SelectIcon");
            icon.rectTransform.sizeDelta = new Vector2(100, 100);
            // The drag icon starts hidden and never catches raycasts.
            icon.raycastTarget = false;
            icon.gameObject.SetActive(false);
            var dragAndDrop = scroll.gameObject.AddComponent<DragAndDropAddModel>();
            Host.SetField(dragAndDrop, "_scrollRect", scroll);
            Host.SetField(dragAndDrop, "_selectIcon", icon);
            // Drag and drop sits on the scroll object and hands its drops to the table's
            // TableModelAdder.
            Host.SetField(dragAndDrop, "_addModelAtPosition", table.GetComponent<TableModelAdder>());
            Resources.AddPrefab("pages/Table.prefab", table);
            // The popup templates are bare objects with no components.
            Resources.AddPrefab("popups/DeprecationPopup.prefab", Go("DeprecationPopup"));
            Resources.AddPrefab("popups/MatchPasswordPopup.prefab", Go("MatchPasswordPopup"));
            var tooltip = Go("Tooltip", null, typeof(Tooltip));
            Host.SetField(tooltip.GetComponent<Tooltip>(), "_text", Add<TextMeshProUGUI>(tooltip));
            Resources.AddPrefab("shared/misc/Tooltip.prefab", tooltip);
        }

        // An object with a RectTransform, under the parent; a root is built inactive.
        private static GameObject Go(string name, GameObject parent = null, params Type[] components)
        {
            // Every object gets a RectTransform, so Place and Layout can cast to it.
            var o = new GameObject(name, typeof(RectTransform));
            if (parent == null)
                o.SetActive(false);
            else
                o.transform.SetParent(parent.transform, false);
            foreach (var type in components)
                o.AddComponent(type);
            return o;
        }

        private static void Place(Transform t, float x, float y, float width, float height)
        {
            // The position is relative to the parent; t must be a RectTransform.
            t.localPosition = new Vector3(x, y);
            ((RectTransform)t).sizeDelta = new Vector2(width, height);
        }

        /// <summary>
        /// Makes a child, named with the given name or the type name, that holds one T, and returns
        /// that T.
        /// </summary>
        private static T Add<T>(GameObject parent, string name = null) where T : Component =>
            Go(name ?? typeof(T).Name, parent, typeof(T)).GetComponent<T>();
    }
}
