// Stand-in for VEGAS Pro's scripting API: media files, their streams, the project's media pool and its bins.
// A media file's first line "streams=video|audio|video+audio length=<seconds>" gives its streams and length;
// any other file is taken by its extension (.wav .mp3: audio; .png: video; else both) with length 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ScriptPortal.Vegas
{
    public interface IMediaBinNode
    {
    }

    public class MediaStream
    {
        internal readonly Media Media;

        internal MediaStream(Media media)
        {
            Media = media;
        }
    }

    public class Media : IMediaBinNode
    {
        private readonly Project project;
        private readonly MediaStream video;
        private readonly MediaStream audio;

        internal Media(Project project, string path)
        {
            this.project = project;
            FilePath = path;
            string firstLine;
            using (StreamReader reader = new StreamReader(path)) firstLine = reader.ReadLine() ?? "";
            string ext = Path.GetExtension(path).ToLowerInvariant();
            string streams = ext == ".wav" || ext == ".mp3" ? "audio" : ext == ".png" ? "video" : "video+audio";
            double length = 0;
            if (firstLine.StartsWith("streams="))
            {
                string[] f = firstLine.Split(' ');
                streams = f[0];
                length = double.Parse(f[1].Substring("length=".Length), CultureInfo.InvariantCulture);
            }
            if (streams.Contains("video")) video = new MediaStream(this);
            if (streams.Contains("audio")) audio = new MediaStream(this);
            Length = Timecode.FromSeconds(length);
        }

        public string FilePath { get; private set; }
        public Timecode Length { get; private set; }

        public bool HasVideo()
        {
            return video != null;
        }

        public bool HasAudio()
        {
            return audio != null;
        }

        /// <summary>
        /// This stub ignores the index and returns its single video stream, or null. VEGAS instead
        /// returns the video stream at that index.
        /// </summary>
        public MediaStream GetVideoStreamByIndex(int index)
        {
            return video;
        }

        /// <summary>
        /// This stub ignores the index and returns its single audio stream, or null. VEGAS instead
        /// returns the audio stream at that index.
        /// </summary>
        public MediaStream GetAudioStreamByIndex(int index)
        {
            return audio;
        }

        public void ReplaceWith(Media other)
        {
            foreach (Take take in project.Takes.Where(t => t.Media == this).ToList())
                take.Stream = take.Stream == video ? other.video : other.audio;
        }
    }

    public class MediaPool : IEnumerable<Media>
    {
        private readonly List<Media> media = new List<Media>();
        private readonly Project project;

        internal MediaPool(Project project)
        {
            this.project = project;
            RootMediaBin = new MediaBin(project, "");
        }

        public MediaBin RootMediaBin { get; private set; }

        public Media AddMedia(string path)
        {
            string fullPath = Path.GetFullPath(path);
            Media found = media.FirstOrDefault(m => m.FilePath == fullPath);
            if (found != null) return found;
            if (!File.Exists(fullPath)) throw new FileNotFoundException("Media file not found: " + fullPath, fullPath);
            found = new Media(project, fullPath);
            media.Add(found);
            return found;
        }

        public void RemoveUnusedMedia()
        {
            media.RemoveAll(m => !IsUsed(m));
        }

        internal bool IsUsed(Media m)
        {
            return project.Takes.Any(t => t.Media == m);
        }

        public IEnumerator<Media> GetEnumerator()
        {
            return media.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class MediaBin : IMediaBinNode, IEnumerable<IMediaBinNode>
    {
        private readonly List<IMediaBinNode> nodes = new List<IMediaBinNode>();

        public MediaBin(Project project, string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public void Add(IMediaBinNode node)
        {
            nodes.Add(node);
        }

        public IEnumerator<IMediaBinNode> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
