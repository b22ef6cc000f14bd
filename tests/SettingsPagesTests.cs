using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Engine.Forms.Settings;
using Engine.Settings;
using Xunit;

namespace SyvoRix.Tests
{
    public class SettingsPagesTests
    {
        /// <summary>A control of a page, as the user reaches it.</summary>
        static T Field<T>(object page, string name)
        {
            return (T)page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        [Fact]
        public void PlaybackPageAppliesTheChosenPlayerAndCancelLeavesTheSettings()
        {
            string player = Path.GetTempFileName();
            var settings = new MIPlaybackSettings();

            using (var page = new FrmMI2PlaybackSettings(settings, null))
            {
                // LoadSettings shows the stored choice, the system's player.
                Assert.True(Field<RadioButton>(page, "rbMediaplayerclassic").Checked);
                Field<RadioButton>(page, "rbChoose").Checked = true;
                Field<TextBox>(page, "tbPlayer").Text = player;
                page.CancelChanges();
            }
            Assert.Equal(MIPlaybackSettings.PlaybackOption.SistemDeafult, settings.PlayerChoice);
            Assert.Null(settings.PlayerPath);

            using (var page = new FrmMI2PlaybackSettings(settings, null))
            {
                Field<RadioButton>(page, "rbChoose").Checked = true;
                Field<TextBox>(page, "tbPlayer").Text = player;
                Assert.True(page.ApplyChanges());
            }
            Assert.Equal(MIPlaybackSettings.PlaybackOption.UserSelected, settings.PlayerChoice);
            Assert.Equal(player, settings.PlayerPath);

            // A page opened again shows what was applied.
            using (var page = new FrmMI2PlaybackSettings(settings, null))
                Assert.True(Field<RadioButton>(page, "rbChoose").Checked);
        }

        [Fact]
        public void PlaybackPageFallsBackToTheSystemPlayerWhenTheChosenOneDoesNotExist()
        {
            var settings = new MIPlaybackSettings();
            using (var page = new FrmMI2PlaybackSettings(settings, null))
            {
                Field<RadioButton>(page, "rbChoose").Checked = true;
                Field<TextBox>(page, "tbPlayer").Text = Path.Combine(Path.GetTempPath(), "no-such-player.exe");
                Assert.True(page.ApplyChanges());
            }
            Assert.Equal(MIPlaybackSettings.PlaybackOption.SistemDeafult, settings.PlayerChoice);
        }
    }
}
