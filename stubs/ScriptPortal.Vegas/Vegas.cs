// Stand-in for VEGAS Pro's scripting API: the host application, its installed renderers and its renderer,
// which writes a small text file describing what it would have rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ScriptPortal.Vegas
{
    public class Vegas
    {
        private readonly Dictionary<string, Form> dockWindows = new Dictionary<string, Form>();

        // VEGAS's part: opens the stand-in project file at projectFile (null or missing: a new empty project).
        public Vegas(string projectFile)
        {
            Renderers = InstalledRenderers();
            Project = new Project(this, projectFile);
        }

        public Project Project { get; private set; }
        public List<Renderer> Renderers { get; private set; }

        public Transport Transport
        {
            get { return Project.Transport; }
        }

        public event EventHandler TrackEventCountChanged;

        internal void RaiseTrackEventCountChanged()
        {
            if (TrackEventCountChanged != null) TrackEventCountChanged(this, EventArgs.Empty);
        }

        public bool SaveProject()
        {
            string path = Project.FilePath;
            if (string.IsNullOrEmpty(path))
            {
                // VEGAS asks where to save a project that has no file yet; Cancel saves nothing.
                using (SaveFileDialog dialog = new SaveFileDialog { Title = "Save As", Filter = "VEGAS Project (*.veg)|*.veg", DefaultExt = "veg" })
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return false;
                    path = dialog.FileName;
                }
            }
            Project.SaveProject(path);
            return true;
        }

        /// <summary>
        /// Does nothing in this stub, whereas VEGAS refreshes its interface to show changes made by
        /// a script.
        /// </summary>
        public void UpdateUI()
        {
        }

        /// <summary>
        /// Unlike VEGAS, this stub encodes nothing and always returns Succeeded. It writes a text
        /// file listing the streams, the template and the range, then, for each track kept, the
        /// media of its events that overlap the range. A muted track is left out, and so is every
        /// unsoloed track when any track is soloed. With no Start it begins at 0; with no Length it
        /// runs to the latest event end.
        /// </summary>
        public RenderStatus Render(RenderArgs args)
        {
            RenderTemplate template = args.RenderTemplate;
            double start = args.Start != null ? args.Start.Seconds : 0;
            double length = args.Length != null ? args.Length.Seconds : Project.Length;
            List<string> streams = new List<string>();
            if (template.VideoStreamCount > 0) streams.Add("video");
            if (template.AudioStreamCount > 0) streams.Add("audio");

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("streams=" + string.Join("+", streams) + " length=" + Timecode.Format(length));
            sb.AppendLine("template=" + template.Name);
            sb.AppendLine("range=" + Timecode.Format(start) + " " + Timecode.Format(length));
            bool anySolo = Project.Tracks.Any(t => t.Solo);
            foreach (Track track in Project.Tracks)
            {
                string kind = track.IsVideo() ? "video" : "audio";
                if (track.Mute || (anySolo && !track.Solo) || !streams.Contains(kind)) continue;
                IEnumerable<string> files = track.Events
                    .Where(e => e.ActiveTake != null && e.Start.Seconds < start + length && e.Start.Seconds + e.Length.Seconds > start)
                    .Select(e => Path.GetFileName(e.ActiveTake.Media.FilePath) + (e.ActiveTake.Offset.Seconds != 0 ? " from " + e.ActiveTake.Offset : ""));
                sb.AppendLine(kind + " " + track.Name + ": " + string.Join(", ", files));
            }
            File.WriteAllText(args.OutputFile, sb.ToString());
            return RenderStatus.Succeeded;
        }

        /// <summary>
        /// Shows the control in a separate floating window instead of docking it. Closing that
        /// window removes the name, so FindDockView turns false again.
        /// </summary>
        public void LoadDockView(DockableControl control)
        {
            Form window = new Form();
            window.Text = control.DisplayName;
            window.Size = control.DefaultFloatingSize;
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
            window.FormClosed += (s, e) => dockWindows.Remove(control.InternalName);
            dockWindows[control.InternalName] = window;
            window.Show();
        }

        public bool FindDockView(string internalName)
        {
            return dockWindows.ContainsKey(internalName);
        }

        public bool ActivateDockView(string internalName)
        {
            Form window;
            if (!dockWindows.TryGetValue(internalName, out window)) return false;
            window.Activate();
            return true;
        }

        private static List<Renderer> InstalledRenderers()
        {
            return new List<Renderer>
            {
                new Renderer("AVC/AAC MP4", new Guid("4c184f1e-4d99-4353-9de0-e49da388cb63"), "*.mp4",
                    new RenderTemplate("Internet 4K 2160p 50 fps", 3840, 2160, 50, true, true, 40000000),
                    new RenderTemplate("Internet 4K 2160p 25 fps", 3840, 2160, 25, true, true, 30000000),
                    new RenderTemplate("Internet HD 1080p 50 fps", 1920, 1080, 50, true, true, 24000000),
                    new RenderTemplate("Internet HD 1080p 25 fps", 1920, 1080, 25, true, true, 16000000),
                    new RenderTemplate("NVIDIA NVENC HD 1080p 25 fps", 1920, 1080, 25, true, true, 20000000),
                    new RenderTemplate("Internet HD 1080p 25 fps Video Only", 1920, 1080, 25, true, false, 16000000),
                    new RenderTemplate("Internet Portrait 1080x1920 25 fps", 1080, 1920, 25, true, true, 12000000),
                    new RenderTemplate("Internet HD 1080i 50 fps", 1920, 1080, 25, true, true, 16000000),
                    new RenderTemplate("Default Template", 1920, 1080, 25, true, true, 10000000),
                    new RenderTemplate("Internet HD 720p 29.97 fps", 1280, 720, 29.97, true, true, 8000000, false)),
                new Renderer("ProRes", Guid.NewGuid(), "*.mov",
                    new RenderTemplate("ProRes 4444 with Alpha 1920x1080 25p", 1920, 1080, 25, true, false, 0)),
                new Renderer("MP3 Audio", Guid.NewGuid(), "*.mp3",
                    new RenderTemplate("MP3 192 Kbps", 0, 0, 0, false, true, 0)),
                new Renderer("Wave (Microsoft)", Guid.NewGuid(), "*.wav",
                    new RenderTemplate("48,000 Hz, 24 Bit, Stereo, PCM", 0, 0, 0, false, true, 0)),
                new Renderer("Image Sequence", Guid.NewGuid(), "*.png",
                    new RenderTemplate("PNG Image Sequence", 1920, 1080, 25, true, false, 0))
            };
        }
    }

    public class Renderer
    {
        internal Renderer(string name, Guid classId, string extension, params RenderTemplate[] templates)
        {
            Name = name;
            ClassID = classId;
            Templates = templates.ToList();
            foreach (RenderTemplate template in templates) template.FileExtensions = new[] { extension };
        }

        public string Name { get; private set; }
        public Guid ClassID { get; private set; }
        public List<RenderTemplate> Templates { get; private set; }
    }

    public class RenderTemplate
    {
        private readonly bool valid;

        internal RenderTemplate(string name, int width, int height, double frameRate, bool video, bool audio, long bitrate, bool valid = true)
        {
            Name = name;
            VideoWidth = width;
            VideoHeight = height;
            VideoFrameRate = frameRate;
            VideoStreamCount = video ? 1 : 0;
            AudioStreamCount = audio ? 1 : 0;
            VideoBitrate = bitrate;
            this.valid = valid;
        }

        public string Name { get; private set; }
        public string[] FileExtensions { get; internal set; }
        public int VideoStreamCount { get; private set; }
        public int AudioStreamCount { get; private set; }
        public int VideoWidth { get; private set; }
        public int VideoHeight { get; private set; }
        public double VideoFrameRate { get; private set; }
        public long VideoBitrate { get; private set; }

        public bool IsValid()
        {
            return valid;
        }
    }

    public class RenderArgs
    {
        public string OutputFile { get; set; }
        public RenderTemplate RenderTemplate { get; set; }
        public Timecode Start { get; set; }
        public Timecode Length { get; set; }
    }

    public enum RenderStatus { Succeeded }
}
