// Stand-in for Recorder, the microphone library, which can't be had here. There is no microphone:
// Save writes a valid WAV of silence as long as the recording ran, at most its maximum.
using System;
using System.IO;
namespace Recorder
{
    public class WaveIn
    {
        private const int ByteRate = 16000;
        private DateTime started;
        private TimeSpan length;
        private int maxMs;
        public void Start(int maxMs)
        {
            this.maxMs = maxMs;
            started = DateTime.Now;
        }
        public void Stop()
        {
            length = DateTime.Now - started;
        }
        /// <summary>
        /// 16-bit mono PCM at 8000 Hz, all samples zero.
        /// </summary>
        public void Save(string path)
        {
            int size = (int)(Math.Min(length.TotalMilliseconds, maxMs) * ByteRate / 1000) & ~1;
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray());
                w.Write(36 + size);
                w.Write("WAVEfmt ".ToCharArray());
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(ByteRate / 2);
                w.Write(ByteRate);
                w.Write((short)2);
                w.Write((short)16);
                w.Write("data".ToCharArray());
                w.Write(size);
                w.Write(new byte[size]);
            }
        }
    }
}
