/*
 * Drives WinForms controls without showing them. Small subclasses expose the protected focus, key,
 * click and double-click handlers so tests can call them directly. EnsureLanguage writes language
 * files to a temporary folder and registers the loaded language, but only when no language
 * provider is registered yet; the settings and source-parameter tests depend on it. SourceUser
 * hands out the parameters a test gives it and records each value sent back. Encoder forwards
 * those calls to a SourceUser. SaveClosingMessages closes modal boxes from a timer while a save
 * runs, so a failing save does not block the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Engine.Controls;
using Engine.Controls.TimeCodeInput;
using Engine.Controls.Communication;
using Engine.Controls.Timeline;
using Elnenor.Communication;
using Elnenor.Communication.TCP;
using Engine.Utility.Language;
using Ingest.Services;
using Xunit;

namespace SyvoRix.Tests
{
    public class ControlsTests
    {
        /// <summary>The timecode input, with its focus and key handling reachable as the window would drive it.</summary>
        class TimecodeBox : TimecodeInput
        {
            /// <summary>
            /// Focus is expected to select the hours field: a single Right key then reaches
            /// minutes, and typed digits fill from hours on.
            /// </summary>
            public void Focus_() { OnGotFocus(EventArgs.Empty); }
            public void Key(Keys key)
            {
                // The message carries the key code in its WParam and is passed to ProcessCmdKey
                // together with the key, as a keystroke would arrive.
                Message msg = Message.Create(IntPtr.Zero, 0x100, (IntPtr)(int)key, IntPtr.Zero);
                ProcessCmdKey(ref msg, key);
            }
            public void Type(string digits)
            {
                foreach (char c in digits)
                    Key(Keys.D0 + (c - '0'));
            }
        }

        class SplitButton : MtsSplitButton
        {
            /// <summary>
            /// A single left click at the given point; the button is expected to choose the half
            /// from x.
            /// </summary>
            public void ClickAt(int x, int y) { OnClick(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        }

        class TimeLine : ObmenoTimeLineControl
        {
            /// <summary>
            /// A left double-click at the given point, with a click count of 2.
            /// </summary>
            public void DoubleClickAt(int x, int y) { OnMouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, x, y, 0)); }
        }

        /// <summary>A source user that lists the given parameters and records what is sent back.</summary>
        class SourceUser : IngestCoreLib.IMISourceUser
        {
            /// <summary>
            /// Filled by the test before loading; Sent keeps each value set back, in order.
            /// </summary>
            public readonly List<IngestCoreLib._MIParameter> Params = new List<IngestCoreLib._MIParameter>();
            public readonly List<object> Sent = new List<object>();
            /// <summary>
            /// Navigation cursor into Params.
            /// </summary>
            int m_Next;
            public int SetCommonSourcePool(object pSource, bool vbSet) { return 0; }
            public int AddSource(ushort wSourceID) { return 0; }
            public int RemoveSource(ushort wSourceID) { return 0; }
            public ushort VideoSourceID { get { return 0; } }
            public ushort AudioSourceID { get { return 0; } }
            /// <summary>
            /// Navigation restarts from the first parameter.
            /// </summary>
            public int StartSourceParameterNavigation(ushort wSourceID) { m_Next = 0; return 0; }
            public int GetNextSourceParameter(ushort wSourceID, ref IngestCoreLib._MIParameter pParam)
            {
                // Returns 1 once every parameter has been handed out, and otherwise 0 with the
                // next one.
                if (m_Next == Params.Count) return 1;
                pParam = Params[m_Next++];
                return 0;
            }
            /// <summary>
            /// Lookups by key or by name always report failure with 1.
            /// </summary>
            public int GetSourceParameter(ushort wSourceID, ref IngestCoreLib._MIParameter pParam) { return 1; }
            /// <summary>
            /// Only the value is recorded.
            /// </summary>
            public int SetSourceParameter(ushort wSourceID, ref IngestCoreLib._MIParameter pParam) { Sent.Add(pParam.Value); return 0; }
            public int GetSourceParameter2(ushort wSourceID, string sGroupName, string sName, ref IngestCoreLib._MIParameter pParam) { return 1; }
        }

        /// <summary>
        /// Serializes EnsureLanguage so that tests running at the same time register only one
        /// language.
        /// </summary>
        static readonly object s_Lock = new object();

        /// <summary>
        /// The settings controls read their texts from the registered language, as the program
        /// registers it at its start: here a language folder holding the texts they ask for.
        /// </summary>
        internal static void EnsureLanguage()
        {
            lock (s_Lock)
            {
                // Once any language provider is registered, nothing is written or registered
                // again.
                if (ServiceLocator.GetService<IObmenoLanguageProvider>() != null) return;
                // Each registration uses a new folder under the temp path, named by a new GUID.
                string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
                // Languages.dat lists the one language and the file that holds it; en.lng holds
                // the General, ConSet and Messages packages the controls look up.
                File.WriteAllText(Path.Combine(dir, "Languages.dat"), "<LanguageList><Language Code=\"en\" Name=\"English\" File=\"en.lng\"/></LanguageList>");
                File.WriteAllText(Path.Combine(dir, "en.lng"), "<Language Code=\"en\"><Packages>" +
                    "<Package Key=\"General\" Name=\"\" Description=\"\"><Item Key=\"Port\" Value=\"Port\"/><Item Key=\"Reset\" Value=\"Reset\"/></Package>" +
                    "<Package Key=\"ConSet\" Name=\"\" Description=\"\"><Item Key=\"UseDefAdap\" Value=\"Default adapter\"/><Item Key=\"NetAdapter\" Value=\"Adapter\"/>" +
                    "<Item Key=\"Protocol\" Value=\"Protocol\"/><Item Key=\"IP\" Value=\"IP\"/></Package>" +
                    "<Package Key=\"Messages\" Name=\"\" Description=\"\"><Item Key=\"InvIPAdr\" Value=\"Invalid IP address\"/></Package>" +
                    "</Packages></Language>");
                var language = new ObmenoMultiLanguage(dir, "Languages.dat");
                // The texts are loaded before the provider is registered, so no control finds it
                // empty.
                language.LoadLanguage("en");
                ServiceLocator.RegisterService<IObmenoLanguageProvider>(language);
            }
        }

        /// <summary>Runs save while closing any message box it opens; returns the titles of the boxes closed.</summary>
        static bool SaveClosingMessages(Func<bool> save, List<string> shown)
        {
            // A WinForms timer ticks on this thread's message loop, which an open message box
            // keeps pumping, so the tick can close the box while save is still running.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The open forms are copied first because closing one changes
                // Application.OpenForms while it is being walked.
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                    if (f.Modal) { shown.Add(f.Text); f.Close(); }
            };
            timer.Start();
            // The timer is disposed however save ends, so it cannot close dialogs opened later.
            try { return save(); }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void LanSettingsSaveTheTrimmedAddressPortAndProtocol()
        {
            EnsureLanguage();
            // The address has spaces around it; saving should store it trimmed and, with the
            // default adapter chosen, leave no local address.
            var settings = new ObmenoLANSettings { IP = " 127.0.0.1 ", PortNo = 5250, Protocol = ObmenoNetworkProtocolType.UDP, UseDefaultAdapter = true };
            var ctrl = new CtrlLANSettings { Settings = settings };
            Assert.True(ctrl.SaveSettings());
            Assert.Equal("127.0.0.1", settings.IP);
            Assert.Equal(5250, settings.PortNo);
            Assert.Equal(ObmenoNetworkProtocolType.UDP, settings.Protocol);
            Assert.Null(settings.LocalIPAddress);
        }

        [Fact]
        public void LanSettingsRejectAnAddressThatIsNoIP()
        {
            EnsureLanguage();
            var settings = new ObmenoLANSettings { IP = "not-an-address", PortNo = 5250, Protocol = ObmenoNetworkProtocolType.TCP };
            var ctrl = new CtrlLANSettings { Settings = settings };
            var shown = new List<string>();
            // The address does not parse, so saving fails and the setting keeps its text;
            // SaveClosingMessages closes the error box it raises.
            Assert.False(SaveClosingMessages(ctrl.SaveSettings, shown));
            Assert.Equal("not-an-address", settings.IP);
        }

        // A source parameter edited in its control is sent with the new value in the value's own
        // type; text that is no number yet (an emptied box) is not sent.
        [Fact]
        public void SourceParametersSendTheEditedValue()
        {
            EnsureLanguage();
            var user = new SourceUser();
            // gain is a float, so the decimal 2.5 set on the NumericUpDown is expected to be sent
            // as float 2.5.
            user.Params.Add(new IngestCoreLib._MIParameter { KeyID = 1, GroupName = "g", Name = "gain", Value = 1.5f, MinValue = 0, MaxValue = 10,
                GUIType = IngestCoreLib._MIParameterGUIType.MIParameterNumericUpDown });
            // delay is an int edited in a text box.
            user.Params.Add(new IngestCoreLib._MIParameter { KeyID = 2, GroupName = "g", Name = "delay", Value = 5,
                GUIType = IngestCoreLib._MIParameterGUIType.MIParameterTextBox });
            // A read-only value the source has not set yet shows as an empty box.
            user.Params.Add(new IngestCoreLib._MIParameter { KeyID = 3, GroupName = "g", Name = "state", Value = null,
                GUIType = IngestCoreLib._MIParameterGUIType.MIParameterNone });
            var panel = new CtrlSourceParametersPanel();
            panel.LoadSourceParameters(user, new IngestCoreLib._MISource { SourceID = 3 });
            // Looks up the editing control that the panel made for a parameter key.
            Control Edit(int key) => ((MI2Controls.Parameter)panel.SourceParameters[(ushort)key]).ParameterControl;
            Assert.Equal("", Edit(3).Text);

            ((NumericUpDown)Edit(1)).Value = 2.5m;
            Edit(2).Text = "";
            // Emptying the box sends nothing, and typing 7 sends the int 7, so Sent holds just the
            // float and the int.
            Edit(2).Text = "7";
            Assert.Equal(new object[] { 2.5f, 7 }, user.Sent);
        }

        /// <summary>The program's encoder stand-in, with its source parameters those of a source user.</summary>
        class Encoder : IngestCoreLib.MIEncoderStandIn, IngestCoreLib.IMIEncoder
        {
            public readonly SourceUser User = new SourceUser();
            /// <summary>
            /// Because the class lists IMIEncoder again, these new members are the ones that
            /// implement the interface, so calls made through IMIEncoder reach User.
            /// </summary>
            public new int StartSourceParameterNavigation(ushort wSourceID) { return User.StartSourceParameterNavigation(wSourceID); }
            public new int GetNextSourceParameter(ushort wSourceID, ref IngestCoreLib._MIParameter pParam) { return User.GetNextSourceParameter(wSourceID, ref pParam); }
            public new int SetSourceParameter(ushort wSourceID, ref IngestCoreLib._MIParameter pParam) { return User.SetSourceParameter(wSourceID, ref pParam); }
        }

        // On a camera source the panel is read again after a change, but not after each keystroke
        // in a text box: that would dispose the box being typed in.
        [Fact]
        public void SourceParametersKeepTheTextBoxTypedInOnACameraSource()
        {
            EnsureLanguage();
            var encoder = new Encoder();
            encoder.User.Params.Add(new IngestCoreLib._MIParameter { KeyID = 1, GroupName = "g", Name = "title", Value = "",
                GUIType = IngestCoreLib._MIParameterGUIType.MIParameterTextBox });
            var panel = new CtrlSourceParametersPanel();
            // The panel gets its handle before loading, so it can process the messages that
            // DoEvents pumps below.
            panel.CreateControl();
            // The cast picks the overload that takes an IMIEncoder, and ST_LiveSrc marks the
            // camera source.
            panel.LoadSourceParameters((IngestCoreLib.IMIEncoder)encoder, new IngestCoreLib._MISource { SourceID = 3, Type = IngestCoreLib._MISourceType.ST_LiveSrc });
            Control box = ((MI2Controls.Parameter)panel.SourceParameters[(ushort)1]).ParameterControl;
            foreach (string text in new[] { "a", "ab" })
            {
                box.Text = text;
                // Messages are pumped after each change, so any re-read the change queued runs
                // before the next keystroke.
                Application.DoEvents();
            }
            // The box typed into must still be alive, and each text must be sent once.
            Assert.False(box.IsDisposed);
            Assert.Equal(new object[] { "a", "ab" }, encoder.User.Sent);
        }

        [Fact]
        public void TimecodeTypedDigitsFillTheFieldsAndReturnRaisesTheTotalFrames()
        {
            var tc = new TimecodeBox();
            var raised = new List<long>();
            tc.OnTimecodeChanged += (sender, frames) => raised.Add(frames);
            tc.Focus_();
            // Eight digits fill hours, minutes, seconds and frames two at a time, and no event is
            // raised before Return.
            tc.Type("01234510");
            Assert.Empty(raised);
            tc.Key(Keys.Return);
            Assert.Equal("01:23:45.10", tc.ToString());
            // Total frames at 25 fps: (1*3600 + 23*60 + 45) * 25 + 10 = 5025 * 25 + 10 = 125635.
            Assert.Equal(new[] { (1 * 3600 + 23 * 60 + 45) * 25L + 10 }, raised);
        }

        [Fact]
        public void TimecodeFieldsOverTheirLimitAreClampedWhenTheSelectionMoves()
        {
            var tc = new TimecodeBox();
            tc.Focus_();
            tc.Type("3075");           // hours 30 -> 23 when minutes take the selection; minutes 75 -> 59
            tc.Type("0040");           // frames 40 at 25 fps, clamped on Return
            tc.Key(Keys.Return);
            // Seconds were typed as 00; frames 40 clamp to 24, the last frame of a second at 25
            // fps.
            Assert.Equal("23:59:00.24", tc.ToString());
        }

        [Fact]
        public void TimecodeArrowKeysWrapInsideTheFieldRange()
        {
            var tc = new TimecodeBox();
            tc.Focus_();
            tc.Key(Keys.Right);        // minutes
            // Down from 00 in the minutes field wraps to 59, and Up from 59 wraps back to 00.
            tc.Key(Keys.Down);
            Assert.Equal("00:59:00.00", tc.ToString());
            tc.Key(Keys.Up);
            Assert.Equal("00:00:00.00", tc.ToString());
        }

        [Fact]
        public void DropFrameTimecodeSkipsFramesZeroAndOneAtTheMinute()
        {
            var tc = new TimecodeBox();
            tc.Framerate = 29.97;
            tc.IsDropFrame = true;
            // Starts at frame 29 of 00:01:00 at 29.97 fps.
            tc.Value = new Engine.Utility.TimeCode(0, 1, 0, 29, 29.97);
            tc.Focus_();
            tc.Key(Keys.Right); tc.Key(Keys.Right); tc.Key(Keys.Right);   // frames
            tc.Key(Keys.Up);           // 29 wraps to 00, which drop-frame does not have at 00:01:00
            // Frames 00 and 01 are skipped, so the field lands on 02.
            Assert.Equal("00:01:00.02", tc.ToString());
        }

        [Fact]
        public void SplitButtonHalvesRaiseTheirOwnClicks()
        {
            var b = new SplitButton { FirstButtonEnabled = true, SecondButtonEnabled = true };
            int first = 0, second = 0;
            b.FirstButtonClick += (s, e) => first++;
            b.SecondButtonClick += (s, e) => second++;
            // The second half starts at x 100, so x 20 hits the first half and x 120 the second.
            b.ClickAt(20, 18);         // default 150x36 with a 50 pixel second half
            Assert.Equal(1, first);
            Assert.Equal(0, second);
            b.ClickAt(120, 18);
            Assert.Equal(1, first);
            Assert.Equal(1, second);
        }

        [Fact]
        public void SplitButtonDisabledHalfRaisesNothing()
        {
            var b = new SplitButton { FirstButtonEnabled = true, SecondButtonEnabled = false };
            int clicks = 0;
            b.FirstButtonClick += (s, e) => clicks++;
            b.SecondButtonClick += (s, e) => clicks++;
            // A click on the disabled second half raises neither event, not even the first half's.
            b.ClickAt(120, 18);
            Assert.Equal(0, clicks);
        }

        [Fact]
        public void TimelineLaysAnIntervalOnItsDay()
        {
            var tl = new TimeLine { Size = new System.Drawing.Size(1200, 120) };
            DateTime start = new DateTime(2026, 1, 30);
            tl.SetTimeBounds(start, start.AddDays(6));
            var item = new object();
            // The bounds span six days, and the interval runs from 06:00 to 12:00 on the third of
            // them.
            var part = new ObmenoIntervalPart(start.AddDays(2).AddHours(6), start.AddDays(2).AddHours(12), false, item);
            tl.AddTimePart(part);
            var hits = new List<ObmenoIntervalPart>();
            tl.IntervalDoubleClick += (s, p) => hits.Add(p);
            // A day is 86400 s x 0.001667 px = 144 px; the left bar is 20 px and the border 2.
            tl.DoubleClickAt(20 + 2 + 9 * 6, 60);        // first day, 09:00 (6 px an hour)
            // x 76 is 09:00 on the first day, where no interval lies.
            Assert.Empty(hits);
            tl.DoubleClickAt(20 + 2 + 2 * 144 + 9 * 6, 60);   // third day (in February), 09:00
            // x 364 is 09:00 on the third day, inside the 06:00 to 12:00 interval, which is
            // reported once.
            Assert.Equal(new[] { part }, hits);
        }

        [Fact]
        public void TimelineIgnoresIntervalsOutsideItsDays()
        {
            var tl = new TimeLine();
            DateTime start = new DateTime(2026, 3, 1);
            tl.SetTimeBounds(start, start.AddDays(2));
            var item = new object();
            tl.AddTimePart(new ObmenoIntervalPart(start.AddDays(5), start.AddDays(5).AddHours(1), false, item));
            // One interval lies wholly after the bounds, and the other starts the day before them
            // even though it ends inside; neither is kept.
            tl.AddTimePart(new ObmenoIntervalPart(start.AddDays(-1), start.AddHours(1), false, item));
            Assert.Null(tl.GetFirstPartFromObject(item));
        }

        [Fact]
        public void TimelineRemovingAPeriodicIntervalRemovesItsWholeSeries()
        {
            var tl = new TimeLine();
            DateTime start = new DateTime(2026, 3, 1);
            tl.SetTimeBounds(start, start.AddDays(6));
            object series = new object(), other = new object();
            var first = new ObmenoIntervalPart(start.AddHours(8), start.AddHours(9), true, series);
            tl.AddTimePartRange(new[] {
                first,
                new ObmenoIntervalPart(start.AddDays(1).AddHours(8), start.AddDays(1).AddHours(9), true, series),
                new ObmenoIntervalPart(start.AddDays(1).AddHours(10), start.AddDays(1).AddHours(11), true, other) });
            // Periodic parts with the same object form one series: removing first also removes the
            // other series part, while the part of other stays.
            tl.RemoveTimePart(first);
            Assert.Empty(tl.GetAllPartsFromObject(series));
            Assert.Single(tl.GetAllPartsFromObject(other));
        }
    }
}
