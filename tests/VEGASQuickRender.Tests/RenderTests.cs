/*
 * Tests the render modes of the Quick Render dock against the text files the stubbed renderer
 * writes. The modes covered are the loop selection with a favourite or chosen template, automatic
 * template matching, regions, selected events, media transcoding and one track at a time. The
 * tests also check the backups made before rendering, the dialogs shown, and that mute, solo and
 * temporary tracks are restored afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScriptPortal.Vegas;
using Xunit;

namespace VEGASQuickRender.Tests
{
    public class RenderTests
    {
        [Fact]
        public void FavouriteButtonRendersTheLoopSelectionAfterABackup()
        {
            using (Session s = new Session())
            {
                s.Open();
                s.Click("favTemplate1", Session.Press("Close"));
                Assert.Equal(new[] { "Rendering Completed: 1 Files Rendered" }, s.Dialogs);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == "Rendering Completed");
                // The loop region runs from 2 for 4 seconds. Camera's clip1 event (0 to 10) and
                // Music's music.wav event overlap it. The unnamed track's clip2 event starts at
                // 10, which is not before 2 + 4 = 6, so that track is listed with no files.
                Assert.Equal("streams=video+audio length=4\ntemplate=Internet 4K 2160p 50 fps\nrange=2 4\n" +
                    "video Camera: clip1.mp4\nvideo : \naudio Music: music.wav\n", s.Read("Renders", "Test.mp4"));
                // One backup of the project, with counter 1, is written before rendering.
                Assert.Single(Directory.GetFiles(Path.Combine(s.Folder, "Backups"), "Test_Render_Backup_*_1.veg"));
            }
        }

        [Fact]
        public void UnsavedProjectIsSavedAsATemporaryProjectBeforeRendering()
        {
            using (Session s = new Session(null))
            {
                VideoTrack track = new VideoTrack(0, "V");
                // The track is added before its event. Tracks.Add gives the track its project, so
                // AddVideoEvent raises TrackEventCountChanged, and the command is expected to be
                // enabled once the project has an event.
                s.Vegas.Project.Tracks.Add(track);
                Media clip = s.Vegas.Project.MediaPool.AddMedia(Path.Combine(s.Folder, "clip1.mp4"));
                track.AddVideoEvent(Timecode.FromSeconds(0), Timecode.FromSeconds(2)).AddTake(clip.GetVideoStreamByIndex(0));
                Assert.True(s.Command.Enabled);
                s.Open();
                s.Click("videotracksBox");
                // Even after No to the save prompt, the project is saved as Quick_Render, with an
                // optional counter, in Temporary Projects on the desktop, and the track render
                // goes beside it.
                s.Click("favTemplate1", Session.Press("No"), Session.Press("OK"));
                string project = s.Vegas.Project.FilePath;
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Temporary Projects");
                try
                {
                    Assert.Equal("Save Project: Do you want to save your project?", s.Dialogs[0]);
                    Assert.Matches(@"^Quick_Render(_\d+)?\.veg$", Path.GetFileName(project));
                    Assert.Equal(folder, Path.GetDirectoryName(project));
                    Assert.EndsWith("video V: clip1.mp4\n", File.ReadAllText(Path.Combine(folder, "Renders", "V.mp4")));
                }
                finally
                {
                    // These files are outside the test folder, so they are deleted here even when
                    // an assert fails.
                    File.Delete(project);
                    File.Delete(Path.Combine(folder, "Renders", "V.mp4"));
                    foreach (string backup in Directory.GetFiles(Path.Combine(folder, "Backups"), Path.GetFileNameWithoutExtension(project) + "_Render_Backup_*"))
                        File.Delete(backup);
                }
            }
        }

        [Fact]
        public void WithoutALoopRegionNothingIsRendered()
        {
            using (Session s = new Session(Session.Project.Replace("loop 2 4\n", "")))
            {
                s.Open();
                s.Click("favTemplate1", Session.Press("OK"));
                Assert.Equal("Information: No loop region found.", s.Dialogs.Single());
                // Without a loop region no render starts, so the Renders folder is never created.
                Assert.False(Directory.Exists(Path.Combine(s.Folder, "Renders")));
            }
        }

        [Fact]
        public void RenderOtherTemplateRendersTheSelectionWithTheChosenTemplate()
        {
            using (Session s = new Session())
            {
                s.Open();
                ComboBox list = s.Get<ComboBox>("otherTemplatesCombo");
                // With nothing selected, the button only shows a message. MP3 192 Kbps then has no
                // video stream, so only the audio track is rendered, and exactly one backup is
                // made.
                list.SelectedIndex = -1;
                s.Click("renderOtherTemplate", Session.Press("OK"));
                Assert.Equal(": Please select a template from the list first.", s.Dialogs.Single());

                list.SelectedItem = list.Items.Cast<RenderTemplate>().Single(t => t.Name == "MP3 192 Kbps");
                s.Click("renderOtherTemplate", Session.Press("Close"));
                Assert.Equal("streams=audio length=4\ntemplate=MP3 192 Kbps\nrange=2 4\naudio Music: music.wav\n", s.Read("Renders", "Test.mp3"));
                Assert.Single(Directory.GetFiles(Path.Combine(s.Folder, "Backups")));
            }
        }

        [Fact]
        public void AutoRenderOffersTheMatchingTemplatesHardwareFirst()
        {
            using (Session s = new Session())
            {
                s.Open();
                string[] offered = null;
                s.Click("autoRenderVE", form =>
                {
                    offered = form.Controls.OfType<Panel>().Single().Controls.Cast<Control>().Select(c => c.Text).ToArray();
                    Session.Press("Cancel")(form);
                });
                // The project is 1920x1080 at 25 fps. The NVENC template comes first, and other
                // installed templates of that size and rate, such as Default Template, are not
                // offered. Cancel renders nothing.
                Assert.Equal(new[] { "NVIDIA NVENC HD 1080p 25 fps", "Internet HD 1080p 25 fps", "Internet HD 1080p 25 fps Video Only" }, offered);
                Assert.False(Directory.Exists(Path.Combine(s.Folder, "Renders")));

                s.Click("autoRenderVE", Session.Press("Internet HD 1080p 25 fps"), Session.Press("Close"));
                Assert.Contains("template=Internet HD 1080p 25 fps\n", s.Read("Renders", "Test.mp4"));
            }
            // At 1280x720 and 29.97 fps, the only installed template of that size and rate is
            // built with valid false, and no template is offered.
            using (Session s = new Session(Session.Project.Replace("video 1920 1080 25", "video 1280 720 29.97")))
            {
                s.Open();
                s.Click("autoRenderVE", Session.Press("OK"));
                Assert.StartsWith("No Matching Templates: No matching templates found", s.Dialogs.Single());
            }
        }

        [Fact]
        public void RegionsRenderEachChosenRegionNamedByItsLabel()
        {
            using (Session s = new Session())
            {
                s.Open();
                s.Click("regionsBox", form =>
                {
                    Control list = form.Controls[0];
                    // The first region (Intro) is unticked and the second is renamed Finale. With
                    // the prefix on, the files become Test_Finale (range 3 5) and Test_Region 3
                    // (range 8 2), and the new label is written back to the project's region.
                    list.Controls.OfType<CheckBox>().First().Checked = false;
                    list.Controls.OfType<TextBox>().ElementAt(1).Text = "Finale";
                    Session.Find<CheckBox>(form, "Add Project Name as Prefix").Checked = true;
                    Session.Press("Render")(form);
                });
                s.Click("favTemplate1", Session.Press("Close"));
                Assert.Equal("Rendering Completed: 2 Files Rendered", s.Dialogs.Last());
                Assert.Contains("range=3 5\n", s.Read("Renders", "Test_Finale.mp4"));
                Assert.Contains("range=8 2\n", s.Read("Renders", "Test_Region 3.mp4"));
                Assert.Equal(2, Directory.GetFiles(Path.Combine(s.Folder, "Renders")).Length);
                Assert.Equal("Finale", s.Vegas.Project.Regions[1].Label);
            }
        }

        [Fact]
        public void RegionDialogWantsARegionAndCancelFallsBackToSelection()
        {
            using (Session s = new Session())
            {
                s.Open();
                s.Click("regionsBox", form =>
                {
                    // Render with no region ticked keeps the dialog open and shows a message.
                    // Cancel then leaves selection mode on and regions mode off.
                    Session.Press("Select None", "Render")(form);
                    Assert.True(form.Visible);
                    Session.Press("Cancel")(form);
                }, Session.Press("OK"));
                Assert.Equal("Information: Please select at least one region.", s.Dialogs[1]);
                Assert.True(s.Get<CheckBox>("selectionBox").Checked);
                Assert.False(s.Get<CheckBox>("regionsBox").Checked);
            }
        }

        [Fact]
        public void AFailedRegionAsksWhetherToStopAllOrSkipIt()
        {
            using (Session s = new Session())
            {
                // A folder named Intro.mp4 makes writing the Intro render fail. Answering No to
                // stopping everything skips that region and renders the other two; answering Yes
                // cancels the rest.
                Directory.CreateDirectory(Path.Combine(s.Folder, "Renders", "Intro.mp4"));
                s.Open();
                s.Click("regionsBox", Session.Press("Render"));
                s.Click("favTemplate1", Session.Press("No"), Session.Press("Close"));
                Assert.StartsWith("Render Interrupted: Rendering of 'Intro' was stopped or failed.", s.Dialogs[1]);
                Assert.Equal("Rendering Completed: 2 Files Rendered", s.Dialogs[2]);

                s.Click("favTemplate1", Session.Press("Yes"), Session.Press("OK"));
                Assert.Equal("Cancelled: Rendering was cancelled.", s.Dialogs.Last());
            }
        }

        [Fact]
        public void EventsModeRendersEachSelectedEventAlone()
        {
            using (Session s = new Session())
            {
                Track music = s.Vegas.Project.Tracks[2];
                music.Mute = true;
                s.Vegas.Project.Tracks[0].Solo = true;
                // Music is muted and Camera is soloed, yet each selected event is rendered on
                // temporary tracks over its own 10 seconds, with the take offset of 3 written as
                // "from 3". Afterwards the temporary tracks are gone from both the project and the
                // saved file, and mute and solo are back as they were.
                s.Vegas.Project.Tracks[0].Events[0].ActiveTake.Offset = Timecode.FromSeconds(3);
                s.Open();
                s.Click("renderSelEventsBox");
                s.Click("favTemplate1", Session.Press("OK"));
                Assert.Equal(": Selected Events Rendered.", s.Dialogs.Single());
                Assert.EndsWith("range=0 10\nvideo TranscodeVideo: clip1.mp4 from 3\naudio TranscodeAudio: clip1.mp4 from 3\n", s.Read("Transcoded Events", "clip1_Event_1.mp4"));
                Assert.EndsWith("range=0 10\naudio TranscodeAudio: music.wav\n", s.Read("Transcoded Events", "music_Event_1.mp4"));
                Assert.Equal(3, s.Vegas.Project.Tracks.Count);
                Assert.DoesNotContain("Transcode", s.Read("Test.veg"));
                Assert.Equal(new[] { false, false, true }, s.Vegas.Project.Tracks.Select(t => t.Mute));
                Assert.Equal(new[] { true, false, false }, s.Vegas.Project.Tracks.Select(t => t.Solo));
            }
        }

        [Fact]
        public void MediaModeTranscodesAndReplacesTheOriginals()
        {
            using (Session s = new Session())
            {
                s.Vegas.Project.Tracks[0].Solo = true;
                s.Open();
                s.Click("transcodeMedia");
                // Yes replaces the originals. Each media is rendered whole (0 to 10) on temporary
                // tracks, and the saved project's selected events then point at the transcoded
                // files; Camera's solo survives.
                s.Click("favTemplate1", Session.Press("Yes"), Session.Press("Close"));
                Assert.EndsWith("range=0 10\nvideo TranscodeMediaVideo: clip1.mp4\naudio TranscodeMediaAudio: clip1.mp4\n", s.Read("Transcoded Media", "clip1_Transcoded.mp4"));
                Assert.EndsWith("range=0 10\naudio TranscodeMediaAudio: music.wav\n", s.Read("Transcoded Media", "music_Transcoded.mp4"));
                string saved = s.Read("Test.veg");
                Assert.Contains("event 0 10 1 " + Path.Combine(s.Folder, "Transcoded Media", "clip1_Transcoded.mp4") + "\n", saved);
                Assert.Contains("event 0 10 1 " + Path.Combine(s.Folder, "Transcoded Media", "music_Transcoded.mp4") + "\n", saved);
                Assert.True(s.Vegas.Project.Tracks[0].Solo);
            }
        }

        [Fact]
        public void TrackModesRenderEachTrackAloneAndRestoreTheStates()
        {
            using (Session s = new Session())
            {
                s.Vegas.Project.Tracks[0].Mute = true;
                s.Open();
                s.Click("videotracksBox");
                s.Click("favTemplate1", Session.Press("OK"));
                // Track modes render the whole project, 0 to 16, where 16 is the end of the clip2
                // event (10 + 6). Camera is rendered although it is muted, and the unnamed track's
                // file is named Video Track 2. Mute and solo are restored after both runs.
                Assert.EndsWith("range=0 16\nvideo Camera: clip1.mp4\n", s.Read("Renders", "Camera.mp4"));
                Assert.EndsWith("range=0 16\nvideo : clip2.mp4\n", s.Read("Renders", "Video Track 2.mp4"));

                s.Click("audiotracksBox");
                s.Click("favTemplate1", Session.Press("OK"));
                Assert.EndsWith("range=0 16\naudio Music: music.wav\n", s.Read("Renders", "Music.mp4"));
                Assert.Equal(new[] { ": Video Tracks Rendered Successfully", ": Audio Tracks Rendered Successfully" }, s.Dialogs);
                Assert.Equal(new[] { true, false, false }, s.Vegas.Project.Tracks.Select(t => t.Mute));
                Assert.DoesNotContain(s.Vegas.Project.Tracks, t => t.Solo);
            }
        }
    }
}
