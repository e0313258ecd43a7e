// Stand-in for the sound devices behind BASS, which these machines lack: a microphone that plays
// a WAV file in real-time blocks and a speaker that writes a playing stream, through its effects,
// to a WAV file. See README.md.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Un4seen.Bass.AddOn.Fx;

namespace Un4seen.Bass
{
    /// <summary>
    /// A channel's work runs on a thread of its own until the channel is stopped.
    /// </summary>
    internal abstract class Channel
    {
        public int Handle;
        protected volatile bool running;
        private Thread? thread;

        protected void StartThread(ThreadStart work, string name)
        {
            running = true;
            thread = new Thread(work) { IsBackground = true, Name = name };
            thread.Start();
        }

        public void Stop()
        {
            running = false;
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join();
            thread = null;
        }
    }

    /// <summary>
    /// Hands the file's samples to the RECORDPROC one update period at a time, at the pace of a
    /// real device, then silence until stopped or until the RECORDPROC returns false.
    /// </summary>
    internal sealed class Recording : Channel
    {
        private readonly float[] samples;
        private readonly int freq;
        private readonly int chans;
        private readonly RECORDPROC proc;
        private readonly IntPtr user;

        public Recording(float[] samples, int freq, int chans, RECORDPROC proc, IntPtr user)
        {
            this.samples = samples;
            this.freq = freq;
            this.chans = chans;
            this.proc = proc;
            this.user = user;
        }

        public void Start() => StartThread(Run, "Stand-in microphone");

        private void Run()
        {
            int frames = Math.Max(1, freq * Bass.UpdatePeriod / 1000);
            var block = new byte[frames * chans * 4];
            var pinned = GCHandle.Alloc(block, GCHandleType.Pinned);
            try
            {
                var clock = Stopwatch.StartNew();
                int position = 0;
                long sent = 0;
                while (running)
                {
                    long wait = sent * 1000 / freq - clock.ElapsedMilliseconds;
                    if (wait > 0)
                    {
                        Thread.Sleep((int)wait);
                        continue;
                    }
                    int count = Math.Min(frames * chans, samples.Length - position);
                    Array.Clear(block, 0, block.Length);
                    Buffer.BlockCopy(samples, position * 4, block, 0, count * 4);
                    position += count;
                    sent += frames;
                    if (!proc(Handle, pinned.AddrOfPinnedObject(), block.Length, user))
                        running = false;
                }
            }
            finally
            {
                pinned.Free();
            }
        }
    }

    /// <summary>
    /// While playing, every update period the speaker takes what was pushed, runs it through the
    /// stream's effects and appends it to the speaker's WAV file; the no-sound device, 0, writes
    /// nothing.
    /// </summary>
    internal sealed class PushStream : Channel
    {
        public readonly int Freq;
        public readonly int Chans;
        public readonly int Device;
        public readonly List<Fx> Chain = new();
        private readonly List<float> queue = new();

        public PushStream(int freq, int chans, int device)
        {
            Freq = freq;
            Chans = chans;
            Device = device;
        }

        /// <summary>
        /// An effect goes after every effect of its priority or higher.
        /// </summary>
        public void Insert(Fx fx)
        {
            lock (Chain)
            {
                int index = Chain.FindIndex(other => other.Priority < fx.Priority);
                Chain.Insert(index < 0 ? Chain.Count : index, fx);
            }
        }

        public void Remove(Fx fx)
        {
            lock (Chain)
                Chain.Remove(fx);
        }

        /// <summary>
        /// Returns the bytes queued and not yet played.
        /// </summary>
        public int Put(byte[] data)
        {
            var floats = new float[data.Length / 4];
            Buffer.BlockCopy(data, 0, floats, 0, floats.Length * 4);
            lock (queue)
            {
                queue.AddRange(floats);
                return queue.Count * 4;
            }
        }

        public void Play()
        {
            if (!running)
                StartThread(Run, "Stand-in speaker");
        }

        private void Run()
        {
            var path = Environment.GetEnvironmentVariable("VOXMOD_SPEAKER") ?? "speaker.wav";
            using var writer = Device == 0 ? null : new WavWriter(path, Freq, Chans);
            do
            {
                Thread.Sleep(Bass.UpdatePeriod);
                float[] block;
                lock (queue)
                {
                    block = queue.ToArray();
                    queue.Clear();
                }
                Fx[] chain;
                lock (Chain)
                    chain = Chain.ToArray();
                foreach (var fx in chain)
                {
                    var processors = fx.Processors;
                    for (int i = 0; i < block.Length; i++)
                        block[i] = processors[i % Chans](block[i]);
                }
                writer?.Write(block);
            } while (running);
        }
    }

    /// <summary>
    /// One effect on a stream: its parameters and, for each of the stream's channels, the
    /// function that they make of the samples.
    /// </summary>
    internal sealed class Fx
    {
        public int Handle;
        public readonly PushStream Stream;
        public readonly int Priority;
        public object Parameters = new();
        public Func<float, float>[] Processors = Array.Empty<Func<float, float>>();

        public Fx(PushStream stream, int priority)
        {
            Stream = stream;
            Priority = priority;
        }

        /// <summary>
        /// The new processors take over from the next block the speaker plays.
        /// </summary>
        public void Set(object parameters)
        {
            var processors = new Func<float, float>[Stream.Chans];
            for (int channel = 0; channel < processors.Length; channel++)
                processors[channel] = Dsp.Create(parameters, channel, Stream.Freq);
            Parameters = parameters;
            Processors = processors;
        }
    }

    /// <summary>
    /// Writes 32-bit float samples; the header's sizes are kept right after every block, so the
    /// file can be read while it grows.
    /// </summary>
    internal sealed class WavWriter : IDisposable
    {
        private readonly FileStream file;
        private readonly BinaryWriter writer;

        public WavWriter(string path, int freq, int chans)
        {
            file = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
            writer = new BinaryWriter(file);
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(38);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(18);
            writer.Write((short)3);
            writer.Write((short)chans);
            writer.Write(freq);
            writer.Write(freq * chans * 4);
            writer.Write((short)(chans * 4));
            writer.Write((short)32);
            writer.Write((short)0);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(0);
        }

        public void Write(float[] samples)
        {
            var bytes = new byte[samples.Length * 4];
            Buffer.BlockCopy(samples, 0, bytes, 0, bytes.Length);
            writer.Write(bytes);
            long length = file.Length;
            file.Position = 4;
            writer.Write((int)(length - 8));
            file.Position = 42;
            writer.Write((int)(length - 46));
            file.Position = length;
            writer.Flush();
        }

        public void Dispose() => writer.Dispose();
    }

    internal static class Wav
    {
        /// <summary>
        /// Reads 16-bit PCM or 32-bit float samples, interleaved for chans channels; null when the
        /// file is no such WAV or has another channel count than 1 or chans.
        /// </summary>
        public static float[]? Read(string path, int chans, out int freq)
        {
            freq = 0;
            try
            {
                using var reader = new BinaryReader(File.OpenRead(path));
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF")
                    return null;
                reader.ReadInt32();
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "WAVE")
                    return null;
                int format = 0, fileChans = 0, bits = 0;
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    var id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    var chunk = reader.ReadBytes(size + (size & 1));
                    if (id == "fmt ")
                    {
                        format = BitConverter.ToUInt16(chunk, 0);
                        fileChans = BitConverter.ToInt16(chunk, 2);
                        freq = BitConverter.ToInt32(chunk, 4);
                        bits = BitConverter.ToInt16(chunk, 14);
                        // WAVE_FORMAT_EXTENSIBLE names the format in its sub-format's first bytes.
                        if (format == 0xFFFE && size >= 26)
                            format = BitConverter.ToUInt16(chunk, 24);
                    }
                    else if (id == "data")
                    {
                        float[] samples;
                        if (format == 1 && bits == 16)
                            samples = Enumerable.Range(0, size / 2).Select(i => BitConverter.ToInt16(chunk, i * 2) / 32768f).ToArray();
                        else if (format == 3 && bits == 32)
                            samples = Enumerable.Range(0, size / 4).Select(i => BitConverter.ToSingle(chunk, i * 4)).ToArray();
                        else
                            return null;
                        if (fileChans == chans)
                            return samples;
                        if (fileChans != 1)
                            return null;
                        return Enumerable.Range(0, samples.Length * chans).Select(i => samples[i / chans]).ToArray();
                    }
                }
            }
            catch (EndOfStreamException) { }
            catch (ArgumentException) { }
            return null;
        }
    }
}
