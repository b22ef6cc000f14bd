using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Engine.Encoding;
using Engine.Extensibility;
using Engine.Extensibility.Plugins;
using Engine.Utility.Language;
using Ingest.Services;
using IngestCoreLib;
using Xunit;

namespace SyvoRix.Tests
{
    // The dialogs are answered by looking among the open windows, which other tests close too:
    // these run alone.
    [CollectionDefinition("IngestUI", DisableParallelization = true)]
    public class IngestUICollection { }

    [Collection("IngestUI")]
    public class IngestUITests
    {
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>Runs show while answering the first dialog of type T it opens with fill, then its OK button.</summary>
        static R Answer<T, R>(Func<R> show, string okButton, Action<T> fill) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                timer.Stop();
                fill(dialog);
                Field<Button>(dialog, okButton).PerformClick();
            };
            timer.Start();
            try { return show(); }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void SetOverlayValueOperationCarriesTheNameAndValueFromItsDialogToTheEncoder()
        {
            ControlsTests.EnsureLanguage();
            var updates = new List<string>();
            IMIEncoder engine = Answering.Create<IMIEncoder>((m, a) => { if (m == "UpdateOverlayText") updates.Add(a[0] + "=" + a[1]); return null; });
            IIngestEncoder encoder = Answering.Create<IIngestEncoder>((m, a) => m == "get_EncoderPlugin" ? engine : null);

            var plugin = new SetOverlayValuePlugin { Encoder = encoder };
            MI2PluginOperation op = Answer<FrmSetOverlayOperation, MI2PluginOperation>(plugin.CreateNew, "okButton", d => { d.OverlayItemName = "Title"; d.OverlayItemValue = "Live: news"; });
            Assert.Equal("Set Overlay value", op.Name);

            string shownName = null, shownValue = null;
            Assert.True(Answer<FrmSetOverlayOperation, bool>(() => plugin.Edit(op), "okButton", d => { shownName = d.OverlayItemName; shownValue = d.OverlayItemValue; d.OverlayItemValue = "Replay"; }));
            Assert.Equal("Title", shownName);
            Assert.Equal("Live: news", shownValue);

            Assert.Equal(PluginOperationResult.Succeeded, plugin.Run(op.Data));
            Assert.Equal(new[] { "Title=Replay" }, updates.ToArray());
        }

        [Fact]
        public void SetOverlayValueOperationWithoutAnOverlayNameIsAParameterError()
        {
            var plugin = new SetOverlayValuePlugin();
            Assert.Equal(PluginOperationResult.ParameterError, plugin.Run(null));
            Assert.Equal(PluginOperationResult.ParameterError, plugin.Run(System.Text.Encoding.UTF8.GetBytes("\avalue")));
        }
    
        [Fact]
        public void ExternalApplicationOperationStoredWithOnlyItsPathOpensForEditingAndRuns()
        {
            ControlsTests.EnsureLanguage();
            var plugin = new ExternalAppLauncher.ExternalAppLauncherPlugin();
            var op = new MI2PluginOperation { Data = System.Text.Encoding.UTF8.GetBytes("/bin/true") };

            string shownPath = null, shownArguments = null;
            Assert.True(Answer<FrmExternalAppOperation, bool>(() => plugin.Edit(op), "buttonOK", d =>
            {
                shownPath = Field<TextBox>(d, "textPath").Text;
                shownArguments = Field<TextBox>(d, "textArguments").Text;
            }));
            Assert.Equal("/bin/true", shownPath);
            Assert.Equal("", shownArguments);
            Assert.Equal("/bin/true\a\a", System.Text.Encoding.UTF8.GetString(op.Data));
            Assert.Equal(PluginOperationResult.Succeeded, plugin.Run(op.Data));
        }
    }
}
