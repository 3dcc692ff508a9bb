/*
 * Tests how the dock names and places rendered files: tags and options in the file name, the
 * counter added when a name is already taken, and a chosen output folder that is kept in the
 * settings.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VEGASQuickRender.Tests
{
    public class NamingTests
    {
        [Fact]
        public void NewFileNameTagsTemplateNameAndSuffixMakeTheName()
        {
            using (Session s = new Session())
            {
                s.Open();
                s.Type("newFileName", "[Project]_{Resolution}_[FPS]_[Counter]");
                s.Type("suffix", "a/b");
                s.Click("addTemplateNameBox");
                s.Click("videotracksBox");
                // Video-tracks mode renders both video tracks, so [Counter] gives 1 and 2. Both
                // bracket and brace tags are filled in, and the slash in the suffix becomes an
                // underscore. GetFiles gives no fixed order, hence the OrderBy.
                s.Click("favTemplate12", Session.Press("OK"));
                Assert.Equal(new[]
                {
                    "Test_1920x1080_25.00fps_1_Internet HD 1080p 25 fps Video Only_a_b.mp4",
                    "Test_1920x1080_25.00fps_2_Internet HD 1080p 25 fps Video Only_a_b.mp4"
                }, Directory.GetFiles(Path.Combine(s.Folder, "Renders")).Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        [Fact]
        public void WithoutOverwriteARenderGetsACounterElseItReplacesTheFile()
        {
            using (Session s = new Session())
            {
                s.Open();
                s.Click("favTemplate1", Session.Press("Close"));
                // The second render finds Test.mp4 taken and writes Test_1.mp4. With overwrite on,
                // the third render replaces the "old" content, which leaves two files.
                s.Click("favTemplate1", Session.Press("Close"));
                Assert.StartsWith("streams=", s.Read("Renders", "Test_1.mp4"));
                File.WriteAllText(Path.Combine(s.Folder, "Renders", "Test.mp4"), "old");
                s.Click("overwriteBox");
                s.Click("favTemplate1", Session.Press("Close"));
                Assert.StartsWith("streams=", s.Read("Renders", "Test.mp4"));
                Assert.Equal(2, Directory.GetFiles(Path.Combine(s.Folder, "Renders")).Length);
            }
        }

        [Fact]
        public void NewLocationRendersIntoTheChosenFolderAndRemembersIt()
        {
            using (Session s = new Session())
            {
                s.Open();
                CheckBox box = s.Get<CheckBox>("newLocation");
                s.Click(box, Session.Press("Cancel"));
                Assert.False(box.Checked);
                s.Click(box, Session.Press("OK"));
                // Reload rereads the stored settings, so the check is on the saved folder rather
                // than an in-memory value.
                Properties.Settings.Default.Reload();
                Assert.Equal(s.Folder, Properties.Settings.Default.LastUsedFolder);
                s.Click("favTemplate1", Session.Press("Close"));
                Assert.Contains("range=2 4\n", s.Read("Test.mp4"));
            }
        }
    }
}
