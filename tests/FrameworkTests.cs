/*
 * Checks the ticker and two text components bound to observables. The ticker test steps time by
 * hand: Host.Frame advances the clock and TickerController.Update runs what is due. The binding
 * tests build a component on an inactive GameObject and fill its private fields with
 * Host.SetField. They activate it only afterwards, so it is enabled with the bindings already set.
 */
using System.Globalization;
using Framework.Mvvm;
using Framework.Text;
using Framework.Ticker;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FrameworkTests : TestScene
    {
        [Fact]
        public void TickerRunsRepeatingTimeoutUntilDisposedAndFunctionCoroutineUntilTrue()
        {
            var ticks = 0;
            var calls = 0;
            // This repeating 0.5 s timeout runs during ten frames of 0.25 s, 2.5 s in all. It
            // fires at 0.5, 1.0, 1.5, 2.0 and 2.5 s, which gives the 5 ticks asserted below.
            var timeout = TickerController.AddTimeout(0.5f, () => ticks++, true);
            // The function runs once per Update and stops after its third call, the first one that
            // returns true. The remaining updates leave calls at 3.
            TickerController.AddFunctionCoroutine(() => ++calls == 3);
            for (var i = 0; i < 10; i++)
            {
                Host.Frame(0.25f);
                TickerController.Update();
            }
            // After disposal, two more frames reach 3.0 s, where the timeout would have fired a
            // sixth time; ticks staying 5 shows it stopped.
            timeout.Dispose();
            Host.Frame(0.25f);
            TickerController.Update();
            Host.Frame(0.25f);
            TickerController.Update();

            Assert.Equal(5, ticks);
            Assert.Equal(3, calls);
        }

        [Fact]
        public void TMPStringFormatterColoursABoundNumberInItsFormat()
        {
            // With the invariant culture, the group separator is a comma, so 1234567 formats as
            // "1,234,567".
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var source = Add<Source>();
            var go = new GameObject("Formatter");
            go.SetActive(false);
            var formatter = go.AddComponent<TMPStringFormatter>();
            Host.SetField(formatter, "_stringObserver", Bind<Observer>(source, "Number"));
            Host.SetField(formatter, "_numberFormat", NumberToString.Format.CommaSeparated);
            Host.SetField(formatter, "_modifyColor", true);
            Host.SetField(formatter, "_color", Color.red);
            go.SetActive(true);
            source.Number.Value = 1234567;
            // After this first frame, later value changes update _string at once, with no further
            // frames.
            Frames();

            Assert.Equal("<color=#FF0000>1,234,567</color>", Value<string>(formatter, "_string"));
            source.Number.Value = 42;
            Assert.Equal("<color=#FF0000>42</color>", Value<string>(formatter, "_string"));
            // Field changes take effect on the next value change. The mspace tag wraps the colour
            // tag, and 0.5 becomes "0.5em".
            Host.SetField(formatter, "_monoSpace", 0.5f);
            source.Number.Value = 7;
            Assert.Equal("<mspace=0.5em><color=#FF0000>7</color></mspace>", Value<string>(formatter, "_string"));
            // With colour off and mono spacing 0, no tags are added, and 8 needs no separator.
            Host.SetField(formatter, "_modifyColor", false);
            Host.SetField(formatter, "_monoSpace", 0f);
            source.Number.Value = 8;
            Assert.Equal("8", Value<string>(formatter, "_string"));
        }

        [Fact]
        public void TextBinderShowsABoundStringWithItsParameter()
        {
            var source = Add<Source>();
            var go = new GameObject("Label");
            go.SetActive(false);
            var text = go.AddComponent<TextMeshProUGUI>();
            var binder = go.AddComponent<TextBinder>();
            Host.SetField(binder, "_stringObserver", Bind<Observer>(source, "Text"));
            var odds = Add<ObservableBehaviour>();
            // The second parameter is a double observable starting at 2, which formats as "2".
            odds.AddObservable("Odds", out Observable<double> _, 2);
            // The parameters fill the placeholders in order: Number into {0}, Odds into {1}.
            Host.SetField(binder, "_paramsObservers", new[] { Bind<Observer>(source, "Number"), Bind<Observer>(odds, "Odds") });
            go.SetActive(true);
            source.Text.Value = "Rolled {0} of {1}";
            source.Number.Value = 5;
            Frames();

            Assert.Equal("Rolled 5 of 2", text.text);
            // Changing a parameter reformats the text at once, without a frame.
            source.Number.Value = 6;
            Assert.Equal("Rolled 6 of 2", text.text);
        }
    }
}
