// Stand-in for hssNET, the sound output library, which can't be had here. There is no sound card:
// playSound writes "play <path of the clip>" to standard output, and a channel counts as playing
// for the clip's length, read from its WAV header, until it is stopped; a looping channel plays
// until it is stopped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace hssNET
{
    public class Sound : IDisposable
    {
        internal string path;
        internal TimeSpan length;
        /// <summary>
        /// Reads the WAV file; a missing file throws.
        /// </summary>
        public void load(string path)
        {
            byte[] wav = File.ReadAllBytes(path);
            int byteRate = 0;
            for (int pos = 12; pos + 8 <= wav.Length; pos += 8 + BitConverter.ToInt32(wav, pos + 4))
            {
                string chunk = Encoding.ASCII.GetString(wav, pos, 4);
                if (chunk == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(wav, pos + 16);
                }
                if (chunk == "data")
                {
                    length = TimeSpan.FromSeconds((double)BitConverter.ToInt32(wav, pos + 4) / byteRate);
                }
            }
            this.path = path;
        }
        public Sound Value()
        {
            return this;
        }
        public void Dispose()
        {
        }
    }
    public class Channel
    {
        internal Sound sound;
        internal DateTime started;
        internal bool stopped;
        internal bool loop;
        internal uint volume;
        internal bool Playing
        {
            get { return sound != null && !stopped && (loop || DateTime.Now - started < sound.length); }
        }
    }
    public class Speaker
    {
        private List<Channel> channels = new List<Channel>();
        public void open(uint frequency, uint channelCount, bool stereo, uint device, uint buffers)
        {
            for (int i = 0; i < channelCount; i++)
            {
                channels.Add(new Channel());
            }
        }
        /// <summary>
        /// Starts the clip on the first free channel and returns the channel's number.
        /// </summary>
        public int playSound(Sound sound)
        {
            int n = channels.FindIndex(c => !c.Playing);
            if (n < 0)
            {
                throw new InvalidOperationException("No free channel.");
            }
            channels[n] = new Channel { sound = sound, started = DateTime.Now };
            Console.WriteLine("play " + sound.path);
            return n;
        }
        public Channel channel(int n)
        {
            return channels[n];
        }
        public void close()
        {
            foreach (Channel c in channels)
            {
                c.stopped = true;
            }
        }
    }
    /// <summary>
    /// Follows the channel set as its Value.
    /// </summary>
    public class Channel1
    {
        public Channel Value;
        public bool Playing
        {
            get { return Value != null && Value.Playing; }
        }
        public void StopChannel()
        {
            Value.stopped = true;
        }
        public bool LoopChannel
        {
            set { Value.loop = value; }
        }
        public uint Volume
        {
            set { Value.volume = value; }
        }
    }
}
