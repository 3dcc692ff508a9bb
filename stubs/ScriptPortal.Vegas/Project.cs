// Stand-in for VEGAS Pro's scripting API: the project, read from and written to a plain-text project file
// (one item a line, times in seconds; see README.md), with its tracks, events, regions and loop region.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace ScriptPortal.Vegas
{
    /// <summary>
    /// Unlike VEGAS, which opens its own project files, this stub builds the project from a
    /// plain-text file read line by line. A line whose first word is not one of the listed kinds is
    /// skipped, and each event line goes on the last track line above it.
    /// </summary>
    public class Project
    {
        internal readonly Vegas Vegas;
        internal readonly Transport Transport = new Transport();

        internal Project(Vegas vegas, string path)
        {
            Vegas = vegas;
            Video = new ProjectVideoProperties();
            Tracks = new Tracks(this);
            Regions = new List<Region>();
            MediaPool = new MediaPool(this);
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;

            FilePath = Path.GetFullPath(path);
            string folder = Path.GetDirectoryName(FilePath);
            Track track = null;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] f = line.Split(' ');
                switch (f[0])
                {
                    case "video":
                        Video.Width = int.Parse(f[1]);
                        Video.Height = int.Parse(f[2]);
                        Video.FrameRate = double.Parse(f[3], CultureInfo.InvariantCulture);
                        break;
                    case "loop":
                        Transport.LoopRegionStart = Timecode.Parse(f[1]);
                        Transport.LoopRegionLength = Timecode.Parse(f[2]);
                        break;
                    case "region":
                        f = line.Split(new[] { ' ' }, 4);
                        Regions.Add(new Region(Timecode.Parse(f[1]), Timecode.Parse(f[2]), f.Length > 3 ? f[3] : ""));
                        break;
                    case "track":
                        f = line.Split(new[] { ' ' }, 3);
                        string name = f.Length > 2 ? f[2] : "";
                        track = f[1] == "video" ? (Track)new VideoTrack(Tracks.Count, name) : new AudioTrack(Tracks.Count, name);
                        Tracks.Add(track);
                        break;
                    case "event":
                        f = line.Split(new[] { ' ' }, 5);
                        Media media = MediaPool.AddMedia(Path.Combine(folder, f[4]));
                        TrackEvent evt = track.AddEvent(Timecode.Parse(f[1]), Timecode.Parse(f[2]));
                        evt.Selected = f[3] == "1";
                        evt.AddTake(track.IsVideo() ? media.GetVideoStreamByIndex(0) : media.GetAudioStreamByIndex(0));
                        break;
                    case "media":
                        MediaPool.AddMedia(Path.Combine(folder, line.Substring(6)));
                        break;
                }
            }
        }

        public string FilePath { get; private set; }
        public ProjectVideoProperties Video { get; private set; }
        public Tracks Tracks { get; private set; }
        public List<Region> Regions { get; private set; }
        public MediaPool MediaPool { get; private set; }

        internal IEnumerable<TrackEvent> Events
        {
            get { return Tracks.SelectMany(t => t.Events); }
        }

        internal IEnumerable<Take> Takes
        {
            get { return Events.SelectMany(e => e.Takes); }
        }

        internal double Length
        {
            get { return Events.Select(e => e.Start.Seconds + e.Length.Seconds).DefaultIfEmpty(0).Max(); }
        }

        /// <summary>
        /// VEGAS writes its own project file format, but this stub writes the same plain-text lines
        /// its constructor reads. Events with no active take are left out, and media lines are
        /// written for the pool entries that IsUsed does not report.
        /// </summary>
        public void SaveProject(string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("video " + Video.Width + " " + Video.Height + " " + Timecode.Format(Video.FrameRate));
            if (Transport.LoopRegionStart != null && Transport.LoopRegionLength != null)
                sb.AppendLine("loop " + Transport.LoopRegionStart + " " + Transport.LoopRegionLength);
            foreach (Region region in Regions)
                sb.AppendLine("region " + region.Position + " " + region.Length + " " + region.Label);
            foreach (Track track in Tracks)
            {
                sb.AppendLine("track " + (track.IsVideo() ? "video " : "audio ") + track.Name);
                foreach (TrackEvent evt in track.Events.Where(e => e.ActiveTake != null))
                    sb.AppendLine("event " + evt.Start + " " + evt.Length + " " + (evt.Selected ? "1 " : "0 ") + evt.ActiveTake.Media.FilePath);
            }
            foreach (Media media in MediaPool.Where(m => !MediaPool.IsUsed(m)))
                sb.AppendLine("media " + media.FilePath);
            File.WriteAllText(path, sb.ToString());
            FilePath = Path.GetFullPath(path);
        }
    }

    public class ProjectVideoProperties
    {
        internal ProjectVideoProperties()
        {
            Width = 1920;
            Height = 1080;
            FrameRate = 25;
        }

        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public double FrameRate { get; internal set; }
    }

    public class Transport
    {
        public Timecode LoopRegionStart { get; internal set; }
        public Timecode LoopRegionLength { get; internal set; }
    }

    public class Tracks : IEnumerable<Track>
    {
        private readonly List<Track> tracks = new List<Track>();
        private readonly Project project;

        internal Tracks(Project project)
        {
            this.project = project;
        }

        public int Count
        {
            get { return tracks.Count; }
        }

        public Track this[int index]
        {
            get { return tracks[index]; }
        }

        public void Add(Track track)
        {
            tracks.Insert(Math.Min(track.Index, tracks.Count), track);
            track.Project = project;
        }

        public void Remove(Track track)
        {
            if (tracks.Remove(track) && track.Events.Count > 0) project.Vegas.RaiseTrackEventCountChanged();
            track.Project = null;
        }

        public IEnumerator<Track> GetEnumerator()
        {
            return tracks.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public abstract class Track
    {
        internal readonly int Index;
        internal Project Project;

        protected Track(int index, string name)
        {
            Index = index;
            Name = name;
            Events = new List<TrackEvent>();
        }

        public string Name { get; private set; }
        public bool Mute { get; set; }
        public bool Solo { get; set; }
        public List<TrackEvent> Events { get; private set; }

        public abstract bool IsAudio();

        public bool IsVideo()
        {
            return !IsAudio();
        }

        internal TrackEvent AddEvent(Timecode start, Timecode length)
        {
            TrackEvent evt = new TrackEvent(this, start, length);
            Events.Add(evt);
            if (Project != null) Project.Vegas.RaiseTrackEventCountChanged();
            return evt;
        }
    }

    public class VideoTrack : Track
    {
        public VideoTrack(int index, string name) : base(index, name)
        {
        }

        public override bool IsAudio()
        {
            return false;
        }

        public TrackEvent AddVideoEvent(Timecode start, Timecode length)
        {
            return AddEvent(start, length);
        }
    }

    public class AudioTrack : Track
    {
        public AudioTrack(int index, string name) : base(index, name)
        {
        }

        public override bool IsAudio()
        {
            return true;
        }

        public TrackEvent AddAudioEvent(Timecode start, Timecode length)
        {
            return AddEvent(start, length);
        }
    }

    public class TrackEvent
    {
        private readonly Track track;

        internal TrackEvent(Track track, Timecode start, Timecode length)
        {
            this.track = track;
            Start = start;
            Length = length;
            Takes = new List<Take>();
        }

        internal Timecode Start { get; private set; }
        public Timecode Length { get; private set; }
        public bool Selected { get; set; }
        public List<Take> Takes { get; private set; }
        public Take ActiveTake { get; private set; }

        public int Index
        {
            get { return track.Events.IndexOf(this); }
        }

        public bool IsAudio()
        {
            return track.IsAudio();
        }

        public Take AddTake(MediaStream stream)
        {
            Take take = new Take(stream);
            Takes.Add(take);
            ActiveTake = take;
            return take;
        }
    }

    public class Take
    {
        internal MediaStream Stream;

        internal Take(MediaStream stream)
        {
            Stream = stream;
            Offset = new Timecode(0);
        }

        // Where in its media the event starts.
        public Timecode Offset { get; set; }

        public Media Media
        {
            get { return Stream != null ? Stream.Media : null; }
        }
    }

    public class Region
    {
        internal Region(Timecode position, Timecode length, string label)
        {
            Position = position;
            Length = length;
            Label = label;
        }

        public Timecode Position { get; private set; }
        public Timecode Length { get; private set; }
        public string Label { get; set; }
    }

    public class Timecode
    {
        internal readonly double Seconds;

        public Timecode(double milliseconds)
        {
            Seconds = milliseconds / 1000;
        }

        public static Timecode FromSeconds(double seconds)
        {
            return new Timecode(seconds * 1000);
        }

        internal static Timecode Parse(string seconds)
        {
            return FromSeconds(double.Parse(seconds, CultureInfo.InvariantCulture));
        }

        internal static string Format(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        // Seconds, as the project and rendered files write them.
        public override string ToString()
        {
            return Format(Seconds);
        }
    }

    public class UndoBlock : IDisposable
    {
        /// <summary>
        /// This stub's UndoBlock records nothing. In VEGAS, the changes made until Dispose become
        /// one undo step under the given name.
        /// </summary>
        public UndoBlock(Project project, string name)
        {
        }

        public void Dispose()
        {
        }
    }
}
