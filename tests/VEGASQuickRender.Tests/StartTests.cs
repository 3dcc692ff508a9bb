/*
 * Checks how the module starts up and what its panel shows: the command's enabled and checked
 * state as tracks change, that invoking it again keeps a single dock, which favourite templates
 * and mode check boxes appear, and that the configuration dialog relabels and saves a favourite
 * only on OK. Each test drives a Session and reads results from the panel's controls, the stored
 * settings and the files written into the session folder.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ScriptPortal.Vegas;
using Xunit;

namespace VEGASQuickRender.Tests
{
    public class StartTests
    {
        [Fact]
        public void CommandFollowsTheEventsAndOpensTheDockOnce()
        {
            using (Session s = new Session())
            {
                Assert.True(s.Command.Enabled);
                s.Command.RaiseMenuPopup();
                Assert.False(s.Command.Checked);
                s.Open();
                Assert.Equal("Internet 4K 2160p 50 fps", s.Get<Button>("favTemplate1").Text);
                s.Command.RaiseMenuPopup();
                Assert.True(s.Command.Checked);
                s.Command.Invoke();
                Assert.Single(Application.OpenForms.Cast<Form>(), f => f.Text == "Quick Render");
                // The command is disabled as soon as the last track goes, without another menu
                // popup.
                foreach (Track track in s.Vegas.Project.Tracks.ToList()) s.Vegas.Project.Tracks.Remove(track);
                Assert.False(s.Command.Enabled);
            }
            // One video track with no events still leaves the command disabled.
            using (Session s = new Session("video 1920 1080 25\ntrack video V\n"))
                Assert.False(s.Command.Enabled);
        }

        [Fact]
        public void PanelShowsSavedOrFallbackFavouritesAndModesByContent()
        {
            using (Session s = new Session())
            {
                // Set in memory without saving, so the panel shows it while the stored value stays
                // as before.
                Properties.Settings.Default.favTemplate2 = "MP3 192 Kbps";
                s.Open();
                Assert.Equal("MP3 192 Kbps", s.Get<Button>("favTemplate2").Text);
                Assert.Equal("Internet HD 1080p 25 fps", s.Get<Button>("favTemplate4").Text);
                // Reload drops the unsaved favTemplate2 and rereads the stored values.
                Properties.Settings.Default.Reload();
                Assert.Equal("Internet 4K 2160p 50 fps", Properties.Settings.Default.favTemplate1);
                Button square = s.Get<Button>("favTemplate6");
                // A favourite whose template is not available gets " (Not Found)" and a disabled
                // button.
                Assert.Equal("Square FHD @ 25fps (Not Found)", square.Text);
                Assert.False(square.Enabled);
                Assert.Equal(13, s.Get<ComboBox>("otherTemplatesCombo").Items.Count);
                Assert.All(new[] { "regionsBox", "renderSelEventsBox", "transcodeMedia", "videotracksBox", "audiotracksBox" },
                    name => Assert.True(s.Get<CheckBox>(name).Enabled));

                // Tracks[2] is the Music track; with no audio track only the audio box is
                // disabled, and with no tracks at all the whole panel is.
                s.Vegas.Project.Tracks.Remove(s.Vegas.Project.Tracks[2]);
                Assert.False(s.Get<CheckBox>("audiotracksBox").Enabled);
                Assert.True(s.Panel.Enabled);
                s.Vegas.Project.Tracks.Remove(s.Vegas.Project.Tracks[1]);
                s.Vegas.Project.Tracks.Remove(s.Vegas.Project.Tracks[0]);
                Assert.False(s.Panel.Enabled);
            }
        }

        [Fact]
        public void ConfigurationRelabelsAndSavesAFavouriteOnOkOnly()
        {
            using (Session s = new Session())
            {
                s.Open();
                Button button = s.Get<Button>("favTemplate6");
                Assert.Equal("Square FHD @ 25fps (Not Found)", button.Text);
                Assert.False(button.Enabled);
                // null: button 6's box starts without a selection because its template is not
                // found.
                s.Click("configButton", Choose(6, null, "MP3 192 Kbps", "OK"));
                Assert.Equal("MP3 192 Kbps", button.Text);
                Assert.True(button.Enabled);
                s.Click(button, Session.Press("Close"));
                // The render goes to Renders under the project's name with the template's
                // extension, and the file records the template used.
                Assert.Contains("template=MP3 192 Kbps\n", s.Read("Renders", "Test.mp3"));

                // Cancel leaves the label unchanged, and Reload shows the earlier OK had already
                // saved the setting.
                s.Click("configButton", Choose(6, "MP3 192 Kbps", "PNG Image Sequence", "Cancel"));
                Assert.Equal("MP3 192 Kbps", button.Text);
                Properties.Settings.Default.Reload();
                Assert.Equal("MP3 192 Kbps", Properties.Settings.Default.favTemplate6);
            }
        }

        // Answers the configuration dialog: the button's box shows the template it is expected to show; another is chosen.
        private static Action<Form> Choose(int button, string shown, string template, string press)
        {
            return form =>
            {
                // ComboBoxMap is keyed by the favourite button's number.
                ComboBox combo = ((ConfigurationForm)form).ComboBoxMap[button];
                // With nothing selected, as and ?. give null, matching a shown value of null.
                Assert.Equal(shown, (combo.SelectedItem as RenderTemplate)?.Name);
                // Single fails if the template is listed zero times or more than once.
                combo.SelectedItem = combo.Items.Cast<RenderTemplate>().Single(t => t.Name == template);
                Session.Press(press)(form);
            };
        }
    }
}
