/*
 * Tests the choices offered after a render: importing the output into a media bin, adding it on
 * new tracks, copying it to the clipboard and collecting the project's media into one folder. Each
 * test opens the Quick Render dock and clicks a favourite template. It passes actions that press
 * buttons on the forms that appear, then checks the bins, tracks, files or clipboard that result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScriptPortal.Vegas;
using Xunit;

namespace VEGASQuickRender.Tests
{
    public class AfterRenderTests
    {
        /// <summary>
        /// Finds the one bin directly under the root bin with this name. Single throws if there is
        /// none or more than one, which also fails the test.
        /// </summary>
        private static MediaBin Bin(Session s, string name)
        {
            return s.Vegas.Project.MediaPool.RootMediaBin.OfType<MediaBin>().Single(b => b.Name == name);
        }

        /// <summary>
        /// The result window is expected to hold exactly one label, whose text reports what the
        /// last action did.
        /// </summary>
        private static string Label(Form form)
        {
            return form.Controls.OfType<Label>().Single().Text;
        }

        [Fact]
        public void ImportPutsTheRenderedFilesInABinByKind()
        {
            using (Session s = new Session())
            {
                s.Open();
                s.Click("favTemplate1", Session.Press("Import Output File", "Import Output File", "Close"));
                // A loop-region render is imported into the "Last Render Imported" bin, while the
                // transcoded media below go to the "Transcoded Media" bin, in clip order.
                Assert.Equal(Path.Combine(s.Folder, "Renders", "Test.mp4"), ((Media)Bin(s, "Last Render Imported").First()).FilePath);

                s.Click("transcodeMedia");
                s.Click("favTemplate1", Session.Press("No"), Session.Press("Import Output File", "Close"));
                Assert.Equal(new[] { "clip1_Transcoded.mp4", "music_Transcoded.mp4" },
                    Bin(s, "Transcoded Media").Cast<Media>().Select(m => Path.GetFileName(m.FilePath)));
            }
            // An unsaved project. XDG_VIDEOS_DIR points at the test folder only around the render
            // and is cleared afterwards so it does not reach other tests. After the answers given,
            // the project still has no file, and the transcode is written beside clip2.mp4.
            using (Session s = new Session(null))
            {
                VideoTrack track = new VideoTrack(0, "V");
                s.Vegas.Project.Tracks.Add(track);
                Media clip = s.Vegas.Project.MediaPool.AddMedia(Path.Combine(s.Folder, "clip2.mp4"));
                TrackEvent evt = track.AddVideoEvent(Timecode.FromSeconds(0), Timecode.FromSeconds(2));
                evt.AddTake(clip.GetVideoStreamByIndex(0));
                evt.Selected = true;
                Environment.SetEnvironmentVariable("XDG_VIDEOS_DIR", s.Folder);
                s.Open();
                s.Click("newLocation", Session.Press("OK"));
                s.Click("transcodeMedia");
                Action<Form> cancel = Session.Press("Cancel");
                s.Click("favTemplate1", Session.Press("Yes"), cancel, cancel, cancel, cancel, Session.Press("No"), Session.Press("Import Output File", "Close"));
                Environment.SetEnvironmentVariable("XDG_VIDEOS_DIR", null);
                Assert.Null(s.Vegas.Project.FilePath);
                Assert.Equal(Path.Combine(s.Folder, "clip2_Transcoded.mp4"), ((Media)Bin(s, "Transcoded Media").Single()).FilePath);
            }
        }

        [Fact]
        public void AddToNewTrackPutsEachFileOnNewTracksOnce()
        {
            using (Session s = new Session())
            {
                s.Open();
                s.Click("favTemplate1", Session.Press("Add To New Track", "Add To New Track", "Close"));
                // The test project has three tracks, so Skip(3) keeps only the tracks the action
                // added: one video track, then one audio track, both named after the project.
                Track[] added = s.Vegas.Project.Tracks.Skip(3).ToArray();
                Assert.Equal(new[] { true, false }, added.Select(t => t.IsVideo()));
                Assert.All(added, t => Assert.Equal("Test", t.Name));
                // Each added event is as long as the rendered loop region, 4 seconds, and
                // Timecode.ToString writes seconds, giving "4".
                Assert.All(added, t => Assert.Equal("4", t.Events.Single().Length.ToString()));
            }
        }

        [Fact]
        public void CopyFileToClipboardHoldsTheRenderedFiles()
        {
            using (Session s = new Session())
            {
                s.Open();
                string label = null;
                s.Click("favTemplate1", form =>
                {
                    Session.Press("Copy File To Clipboard")(form);
                    label = Label(form);
                    Session.Press("Close")(form);
                });
                // One render produced one file, so the label reports 1.
                Assert.Equal("1 Files Copied", label);
                Assert.Equal(new[] { Path.Combine(s.Folder, "Renders", "Test.mp4") }, Clipboard.GetFileDropList().Cast<string>());
            }
        }

        [Theory]
        [InlineData("Yes")]
        [InlineData("No")]
        public void CollectProjectMediaCopiesTheMediaAndRepointsTheProject(string includeUnused)
        {
            using (Session s = new Session())
            {
                // A media of the same name in another folder, and one whose long name is shortened in the copy
                string other = Directory.CreateDirectory(Path.Combine(s.Folder, "other")).FullName;
                string longName = new string('l', 120) + ".mp4";
                File.WriteAllText(Path.Combine(other, "clip2.mp4"), "streams=video length=2\n");
                File.WriteAllText(Path.Combine(s.Folder, longName), "streams=video length=2\n");
                // Index 3 equals the current track count, so Tracks.Add appends this track after
                // the three project tracks. Its events use media from outside the project's own
                // list.
                VideoTrack track = new VideoTrack(3, "Other");
                s.Vegas.Project.Tracks.Add(track);
                foreach (string file in new[] { Path.Combine(other, "clip2.mp4"), Path.Combine(s.Folder, longName) })
                    track.AddVideoEvent(Timecode.FromSeconds(0), Timecode.FromSeconds(2)).AddTake(s.Vegas.Project.MediaPool.AddMedia(file).GetVideoStreamByIndex(0));
                s.Open();
                string label = null;
                List<Action<Form>> answers = new List<Action<Form>>
                {
                    form =>
                    {
                        Session.Press("Collect Project Media")(form);
                        label = Label(form);
                        Session.Press("Close")(form);
                    },
                    Session.Press(includeUnused)
                };
                // Only when unused media are included does one more message appear, which is
                // answered with OK.
                if (includeUnused == "Yes") answers.Add(Session.Press("OK"));
                s.Click("favTemplate1", answers.ToArray());

                string used = Path.Combine(s.Folder, "Used Media [ Test ]");
                Assert.Equal("Project Media Collected", label);
                // Before collecting, the project is copied under Other Backups with counter 1.
                Assert.True(File.Exists(Path.Combine(s.Folder, "Other Backups", "Test_Collect Media_BAK_1.veg")));
                Assert.Equal(includeUnused == "Yes", File.Exists(Path.Combine(used, "unused.wav")));
                Assert.Equal(includeUnused == "Yes", s.Dialogs.Last().StartsWith("Nested Projects: Nested projects found:\n\n- nested ("));
                Assert.Equal(s.Read("clip2.mp4"), File.ReadAllText(Path.Combine(used, "clip2.mp4")));
                // The saved project points the existing clip2 event (start 10, length 6, not
                // selected) at the copy. The second clip2.mp4, from the other folder, becomes
                // clip2_1.mp4. The 120-letter name is cut to 30 letters, then "...", then the last
                // four letters and the extension.
                Assert.Contains("event 10 6 0 " + Path.Combine(used, "clip2.mp4") + "\n", s.Read("Test.veg"));
                Assert.Contains("track video Other\nevent 0 2 0 " + Path.Combine(used, "clip2_1.mp4") + "\nevent 0 2 0 " +
                    Path.Combine(used, new string('l', 30) + "...llll.mp4") + "\n", s.Read("Test.veg"));
                // clip2_1.mp4 holds the other folder's content, so the two same-named media were
                // not mixed up.
                Assert.Equal("streams=video length=2\n", File.ReadAllText(Path.Combine(used, "clip2_1.mp4")));
            }
        }

        [Fact]
        public void CancelledCollectProjectMediaDoesNothing()
        {
            using (Session s = new Session())
            {
                s.Open();
                s.Click("favTemplate1", Session.Press("Collect Project Media", "Close"), Session.Press("Cancel"));
                // Cancelling leaves behind neither the backup folder nor the collected-media
                // folder.
                Assert.False(Directory.Exists(Path.Combine(s.Folder, "Other Backups")));
                Assert.False(Directory.Exists(Path.Combine(s.Folder, "Used Media [ Test ]")));
            }
        }
    }
}
