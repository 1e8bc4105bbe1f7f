using System;
using System.Collections.Generic;
using System.Globalization;
using Framework.Assets;
using Framework.Common;
using Framework.Common.Text;
using Framework.Console;
using Framework.Mvvm;
using Framework.Text;
using Framework.Ticker;
using Framework.Tooltips;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TextTests : TestScene
    {
        private static void Tick(int n = 1)
        {
            for (var i = 0; i < n; i++)
            {
                Host.Frame();
                TickerController.Update();
            }
        }

        private static void Key(KeyCode key)
        {
            Input.SetKey(key, true);
            // The key stays down across one Frames() call, so the press is seen before release.
            Frames();
            Input.SetKey(key, false);
        }

        private static T Make<T>(string text, float width, params (string, object)[] fields) where T : Component
        {
            // The object is built inactive so that fields are injected before its components run
            // Awake and OnEnable on activation.
            var go = new GameObject(text, typeof(RectTransform));
            go.SetActive(false);
            var tmp = go.AddComponent<TextMeshProUGUI>();
            tmp.text = text;
            tmp.rectTransform.sizeDelta = new Vector2(width, 20);
            var c = go.AddComponent<T>();
            foreach (var (name, value) in fields)
                Host.SetField(c, name, value);
            go.SetActive(true);
            return c;
        }

        private static TMP_InputField Field(float x, float y, Source s = null, string name = "Text")
        {
            // As in Make, the text component and observer are set before the object becomes
            // active.
            var go = new GameObject("F", typeof(RectTransform));
            go.SetActive(false);
            go.transform.position = new Vector3(x, y);
            var t = Add<TextMeshProUGUI>(go);
            t.rectTransform.sizeDelta = new Vector2(80, 20);
            var f = go.AddComponent<TMP_InputField>();
            f.textComponent = t;
            var b = go.AddComponent<InputFieldBinder>();
            if (s != null)
                Host.SetField(b, "_stringObserver", Bind<Observer>(s, name));
            go.SetActive(true);
            return f;
        }

        [Fact]
        public void LanguageSwitchRefreshesTextBindersAndFallsBackToEnglish()
        {
            StartServer();
            StartGame();
            Frames();
            var loc = (LocalizationService)Locator.Get<ILocalizationService>();
            loc.AddToDictionary("412", "Cantidad");
            var label = Make<TextBinder>("", 0, ("_isLocalized", true), ("_string", new LocalizableString("412"))).GetComponent<TMP_Text>();
            Add<TextBindersUpdater>();
            var vm = Add<LocalizationVM>();
            Frames();
            Assert.Equal("Cantidad", label.text);
            ((ObservableAction<string>)vm.Observables["SetLocalizationFromResources"]).Value("fr");
            Assert.Equal("Amount", label.text);
            Assert.Equal("en", Value<string>(vm, "Language"));
            Assert.Equal("en", PlayerPrefs.GetString("language"));
            Assert.True(GameConsole.Execute("Set Language en"));
            Assert.Equal("en", loc.GetLanguage());
            loc.RegisterToken("{name}", () => "Ann");
            Assert.Equal("Hi Ann", new LocalizableString("none", "Hi {name}").LocalizeWithTokens());
        }

        [Fact]
        public void DynamicKeyIsFetchedFromTheServerAndItsBoundTextRefreshed()
        {
            StartServer();
            StartGame();
            Frames();
            var d = Locator.Get<DynamicLocalizationService>();
            d.LoadKeys(new List<string> { "room_welcome", "unknown" });
            var src = Add<ObservableBehaviour>();
            src.AddObservable("S", out Observable<LocalizableString> _, d.GetLocalization("room_welcome", "..."));
            var label = Make<TextBinder>("", 0, ("_stringObserver", Bind<Observer>(src, "S"))).GetComponent<TMP_Text>();
            Frames();
            // The fallback text is shown until the server answers.
            Assert.Equal("...", label.text);
            FramesUntil(() => !d.IsLoading());
            Assert.Equal("Welcome to the room!", label.text);
        }

        [Fact]
        public void TextParamsBinderFillsTheFormatWithUrlEscapedParameters()
        {
            var s = Add<Source>();
            var b = Make<TextParamsBinder>("", 0, ("_string", "q={0}&n={1}"),
                ("_paramsObservers", new[] { Bind<Observer>(s, "Text"), Bind<Observer>(s, "Number") }));
            Frames();
            s.Text.Value = "a b";
            s.Number.Value = 3;
            // The space in "a b" is escaped as %20.
            Assert.Equal("q=a%20b&n=3", Value<string>(b, "_parsedString"));
        }

        [Fact]
        public void DateFormatterReformatsAnAbsoluteDateAndShowsARelativePast()
        {
            var s = Add<Source>();
            const string f = "yyyy-MM-dd HH:mm";
            var abs = Make<DateStringFormatterVMBinder>("", 0, ("_observer", Bind<Observer>(s, "Text")), ("_dateFormatOrigin", f), ("_dateFormatResult", "dd-MM-yyyy"));
            var rel = Make<DateStringFormatterVMBinder>("", 0, ("_observer", Bind<Observer>(s, "Text")), ("_dateFormatOrigin", f), ("_isRelativeDate", true));
            Frames();
            s.Text.Value = "2024-03-05 10:00";
            Assert.Equal("05-03-2024", Value<string>(abs, "_string"));
            // Formatting with InvariantCulture keeps the string parseable with the same format f,
            // whatever the machine culture.
            s.Text.Value = DateTime.Now.AddMinutes(-5).ToString(f, CultureInfo.InvariantCulture);
            Assert.Equal("5 minutes ago", Value<string>(rel, "_string"));
        }

        [Fact]
        public void CountdownCountsToZeroAndFiresCompleteOnce()
        {
            var s = Add<Source>();
            var done = 0;
            var act = Add<ObservableBehaviour>();
            act.AddObservable("Done", out ObservableAction _).Value = () => done++;
            var c = Make<CountdownTimeBinder>("", 0, ("_seconds", Bind<Observer>(s, "Number")), ("_onCompleteAction", Bind<ActionObserver>(act, "Done")));
            var destroyed = Make<CountdownTimeBinder>("", 0, ("_seconds", Bind<Observer>(s, "Number")), ("_onCompleteAction", Bind<ActionObserver>(act, "Done")));
            Tick();
            s.Number.Value = 1;
            Assert.Equal("0m 01s", Value<string>(c, "_formattedString"));
            // The second binder is destroyed before finishing, so done counts only completions
            // from c.
            UnityEngine.Object.Destroy(destroyed.gameObject);
            // The countdown follows elapsed wall-clock time, so more than one second must pass
            // before 1 can reach zero.
            System.Threading.Thread.Sleep(1100);
            Tick(12);
            Assert.Equal("0m 00s", Value<string>(c, "_formattedString"));
            Tick(12);
            // The extra ticks after zero must not fire the action again.
            Assert.Equal(1, done);
        }

        [Fact]
        public void InputFieldWritesBackRollsBackOnCancelAndTabsInReadingOrder()
        {
            var s = Add<Source>();
            // The fields are created out of reading order (c before b), so the Tab assertions
            // depend on screen position, not creation order.
            var a = Field(0, 100, s);
            Field(0, 50);
            var panel = (RectTransform)Add<CanvasGroup>().transform;
            panel.position = new Vector3(0, 50);
            panel.sizeDelta = new Vector2(200, 40);
            var c = Field(100, 0);
            var b = Field(0, 0);
            Frames();
            Key(KeyCode.Tab);
            Assert.True(a.isFocused);
            a.text = "hi";
            Assert.Equal("hi", s.Text.Value);
            Key(KeyCode.Escape);
            // Escape restores the value the field held before editing.
            Assert.Equal("", s.Text.Value);
            Key(KeyCode.Tab);
            Key(KeyCode.Tab);
            Assert.True(b.isFocused);
            Key(KeyCode.Tab);
            Assert.True(c.isFocused);
            // Shift is never released, so every later Tab moves backwards.
            Input.SetKey(KeyCode.LeftShift, true);
            Key(KeyCode.Tab);
            Assert.True(b.isFocused);
            Key(KeyCode.Tab);
            Key(KeyCode.Tab);
            Assert.True(c.isFocused);
            var n = Field(300, 300, s, "Number");
            Frames();
            // "-" is a partial number typed on the way to "-12". Only the final parsed value is
            // asserted.
            n.text = "-";
            n.text = "-12";
            Assert.Equal(-12, s.Number.Value);
        }

        [Fact]
        public void TextEffectsBendPopInAndSizeTheRect()
        {
            var curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
            var bent = Make<TMPTextCurve>("abcde", 50, ("_vertexCurve", curve)).GetComponent<TMP_Text>();
            Frames();
            var v = bent.textInfo.meshInfo[0].vertices;
            // Each character uses four vertices, so indices 0 and 3 are two corners of 'a' and 8
            // is the first vertex of 'c', the middle of five. The inequality checks that 'a' is
            // tilted by the curve rather than only shifted.
            Assert.Equal(0, v[8].y, 3);
            Assert.NotEqual(v[0].y, v[3].y, 3);
            var s = Add<Source>();
            var popped = Make<TMPTextScalerStatesBinder>("abc", 100, ("_stateObserver", Bind<Observer>(s, "Text")),
                ("_properties", new[] { new StatesBinderBase.PropertiesBase { State = "show" } })).GetComponent<TMP_Text>();
            Frames();
            s.Text.Value = "show";
            Frames(2);
            v = popped.textInfo.meshInfo[0].vertices;
            // Vertices 0 and 2 span the width of 'a', and 8 and 10 span 'c'. Two frames after
            // "show", 'a' is already wide while 'c' is still collapsed to zero width, so
            // characters pop in one after another.
            Assert.True(v[2].x - v[0].x > 10 && v[10].x == v[8].x);
            Frames(5);
            // After five more frames 'c' reaches its full width of 10.
            Assert.Equal(10, v[10].x - v[8].x, 3);
            s.Text.Value = "hide";
            // Toggling back and forth restarts the pop-in, so two frames later 'c' is collapsed
            // again.
            s.Text.Value = "show";
            s.Text.Value = "hide";
            s.Text.Value = "show";
            Frames(2);
            v = popped.textInfo.meshInfo[0].vertices;
            Assert.Equal(v[8].x, v[10].x);
            Frames(3);
            popped.text = "abcdefgh";
            Frames(10);
            v = popped.textInfo.meshInfo[0].vertices;
            // Indices 28 to 30 belong to the eighth character, so new text is popped in as well.
            Assert.Equal(10, v[30].x - v[28].x, 3);
            s.Text.Value = "hide";
            s.Text.Value = "show";
            popped.gameObject.SetActive(false);
            // Deactivating the object mid-animation leaves the group alpha at 1.
            Assert.Equal(1, popped.GetComponent<CanvasGroup>().alpha);
            var grown = Make<TextAffectRectTransform>("abcdefghij klmnopqr", 50, ("_affectWidth", true));
            var capped = Make<TextAffectRectTransform>("abcdefghij klmnopqr", 50, ("_affectWidth", true), ("_affectHeight", true), ("_maxSize", new Vector2(120, 0)));
            Frames();
            // 19 characters at 10 units each give 190 width; the height stays 20.
            Assert.Equal(new Vector2(190, 20), ((RectTransform)grown.transform).sizeDelta);
            // The width is capped at 120, so the text wraps onto two 20-unit lines, giving a
            // height of 40. A zero Y in _maxSize does not cap the height.
            Assert.Equal(new Vector2(120, 40), ((RectTransform)capped.transform).sizeDelta);
        }

        [Fact]
        public void TooltipIsLoadedOnceSizedAfterTwoFramesGivenItsQuadrantAndClosed()
        {
            var tpl = new GameObject("Tooltip", typeof(RectTransform));
            tpl.SetActive(false);
            var tip = tpl.AddComponent<Tooltip>();
            Host.SetField(tip, "_text", Add<TextMeshProUGUI>(tpl));
            Host.SetField(tip, "_margins", new Vector2(10, 6));
            Resources.AddPrefab("shared/misc/Tooltip.prefab", tpl);
            Locator.Register<IAssetService, AssetService>(false);
            Locator.Register<ITooltipService, TooltipService>(false);
            var ts = Locator.Get<ITooltipService>();
            var canvas = new GameObject("C").transform;
            ts.OpenTooltip("Hello world", new Vector2(-300, 520), canvas);
            Tick();
            var t = canvas.GetComponentInChildren<Tooltip>();
            Tick();
            Assert.Equal(0, t.GetComponent<CanvasGroup>().alpha);
            Tick();
            // "Hello world" is 11 × 10 = 110 wide plus the 10 margin, giving 120. The height is 20
            // plus the 6 margin, giving 26.
            Assert.Equal(new Vector2(120, 26), ((RectTransform)t.transform).sizeDelta);
            Assert.Equal(Tooltip.Quadrant.TopLeft, Value<Tooltip.Quadrant>(t, "_quadrant"));
            ts.OpenTooltip("Hi", new Vector2(300, 0), canvas);
            Tick(2);
            // The second OpenTooltip reuses the one loaded instance instead of loading another.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Tooltip>());
            Assert.Equal(Tooltip.Quadrant.BottomRight, Value<Tooltip.Quadrant>(t, "_quadrant"));
            Assert.True(ts.IsOpened());
            ts.CloseTooltip();
            Assert.False(ts.IsOpened());
        }
    }
}
