// Stand-in for Un4seen's Bass.Net and BASS, which no registry serves, holding only the members that
// voxMod calls. Its one recording device plays a WAV file (VOXMOD_MIC, default mic.wav) and its
// output device 1 writes what a playing stream gives it to a WAV file (VOXMOD_SPEAKER, default
// speaker.wav), through the stream's effects (BassFx.cs). Output device 0 is BASS's no-sound
// device.
using System;
using System.Collections.Generic;
using System.Linq;
using Un4seen.Bass.AddOn.Fx;

namespace Un4seen.Bass
{
    public enum BASSError
    {
        BASS_OK = 0,
        BASS_ERROR_FILEOPEN = 2,
        BASS_ERROR_HANDLE = 5,
        BASS_ERROR_FORMAT = 6,
        BASS_ERROR_INIT = 8,
        BASS_ERROR_ALREADY = 14,
        BASS_ERROR_ILLTYPE = 19,
        BASS_ERROR_ILLPARAM = 20,
        BASS_ERROR_DEVICE = 23,
        BASS_ERROR_FILEFORM = 41
    }

    public enum BASSConfig
    {
        BASS_CONFIG_BUFFER = 0,
        BASS_CONFIG_UPDATEPERIOD = 1,
        BASS_CONFIG_FLOATDSP = 24
    }

    [Flags]
    public enum BASSInit
    {
        BASS_DEVICE_DEFAULT = 0
    }

    [Flags]
    public enum BASSFlag
    {
        BASS_SAMPLE_FLOAT = 256
    }

    public enum BASSFXType
    {
        BASS_FX_BFX_ROTATE = 0x10000,
        BASS_FX_BFX_PEAKEQ = 0x10004,
        BASS_FX_BFX_PHASER = 0x1000B,
        BASS_FX_BFX_CHORUS = 0x1000D,
        BASS_FX_BFX_DISTORTION = 0x10010,
        BASS_FX_BFX_COMPRESSOR2 = 0x10011,
        BASS_FX_BFX_BQF = 0x10013,
        BASS_FX_BFX_ECHO4 = 0x10014,
        BASS_FX_BFX_PITCHSHIFT = 0x10015,
        BASS_FX_BFX_FREEVERB = 0x10016
    }

    public delegate bool RECORDPROC(int handle, IntPtr buffer, int length, IntPtr user);

    public class BASS_DEVICEINFO
    {
        public string name = "";
        /// <summary>
        /// Every device reports enabled in this stub, unlike Bass.Net, where IsEnabled reflects the
        /// device's enabled flag.
        /// </summary>
        public bool IsEnabled => true;
    }

    public static class BassNet
    {
        /// <summary>
        /// The stand-in accepts no key: it registers nothing.
        /// </summary>
        public static void Registration(string email, string registrationKey) { }
    }

    public static class Bass
    {
        [ThreadStatic] private static BASSError error;
        private static readonly string[] outputs = { "No sound", "Stand-in speaker (VOXMOD_SPEAKER)" };
        private static readonly HashSet<int> initialized = new();
        private static int device;
        private static bool recordInitialized;
        private static int lastHandle;
        private static readonly Dictionary<int, Channel> channels = new();
        private static readonly Dictionary<int, Fx> effects = new();
        internal static int UpdatePeriod = 10;

        private static T Ok<T>(T result)
        {
            error = BASSError.BASS_OK;
            return result;
        }

        private static T Fail<T>(BASSError code, T result)
        {
            error = code;
            return result;
        }

        private static int Add(Channel channel)
        {
            lock (channels)
            {
                channel.Handle = ++lastHandle;
                channels[channel.Handle] = channel;
                return channel.Handle;
            }
        }

        private static T? Find<T>(int handle) where T : Channel
        {
            lock (channels)
                return channels.TryGetValue(handle, out var channel) ? channel as T : null;
        }

        private static List<T> All<T>() where T : Channel
        {
            lock (channels)
                return channels.Values.OfType<T>().ToList();
        }

        public static BASSError BASS_ErrorGetCode() => error;

        /// <summary>
        /// Only the update period is kept in this stub; other options such as the buffer length are
        /// accepted and ignored, unlike BASS, which applies them.
        /// </summary>
        public static bool BASS_SetConfig(BASSConfig option, int newvalue)
        {
            if (option == BASSConfig.BASS_CONFIG_UPDATEPERIOD)
                UpdatePeriod = newvalue;
            return Ok(true);
        }

        /// <summary>
        /// The value is ignored, so float DSP is never switched on or off in this stub, unlike
        /// BASS.
        /// </summary>
        public static bool BASS_SetConfig(BASSConfig option, bool newvalue) => Ok(true);

        public static int BASS_GetDeviceCount() => outputs.Length;

        /// <summary>
        /// This stub always reports one recording device whatever hardware exists, unlike BASS,
        /// which counts the system's inputs.
        /// </summary>
        public static int BASS_RecordGetDeviceCount() => 1;

        public static BASS_DEVICEINFO BASS_GetDeviceInfo(int device) =>
            device >= 0 && device < outputs.Length ? Ok(new BASS_DEVICEINFO { name = outputs[device] }) : Fail<BASS_DEVICEINFO>(BASSError.BASS_ERROR_DEVICE, null!);

        public static BASS_DEVICEINFO BASS_RecordGetDeviceInfo(int device) =>
            device == 0 ? Ok(new BASS_DEVICEINFO { name = "Stand-in microphone (VOXMOD_MIC)" }) : Fail<BASS_DEVICEINFO>(BASSError.BASS_ERROR_DEVICE, null!);

        /// <summary>
        /// -1 is the default device, the speaker, 1. The device last initialised is the one that
        /// new streams play on.
        /// </summary>
        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
        {
            // freq, flags and win are ignored here, whereas BASS uses freq as the output rate.
            if (device == -1)
                device = 1;
            if (device < 0 || device >= outputs.Length)
                return Fail(BASSError.BASS_ERROR_DEVICE, false);
            if (!initialized.Add(device))
                return Fail(BASSError.BASS_ERROR_ALREADY, false);
            Bass.device = device;
            return Ok(true);
        }

        public static bool BASS_RecordInit(int device)
        {
            if (device < -1 || device > 0)
                return Fail(BASSError.BASS_ERROR_DEVICE, false);
            if (recordInitialized)
                return Fail(BASSError.BASS_ERROR_ALREADY, false);
            return Ok(recordInitialized = true);
        }

        /// <summary>
        /// Frees the current device and its streams.
        /// </summary>
        public static bool BASS_Free()
        {
            if (!initialized.Remove(device))
                return Fail(BASSError.BASS_ERROR_INIT, false);
            foreach (var stream in All<PushStream>().Where(stream => stream.Device == device))
                BASS_StreamFree(stream.Handle);
            return Ok(true);
        }

        public static bool BASS_RecordFree()
        {
            if (!recordInitialized)
                return Fail(BASSError.BASS_ERROR_INIT, false);
            // A recording is stopped outside the lock: its thread takes the lock to push data.
            foreach (var recording in All<Recording>())
            {
                recording.Stop();
                lock (channels)
                    channels.Remove(recording.Handle);
            }
            recordInitialized = false;
            return Ok(true);
        }

        public static int BASS_StreamCreatePush(int freq, int chans, BASSFlag flags, IntPtr user)
        {
            if (!initialized.Contains(device))
                return Fail(BASSError.BASS_ERROR_INIT, 0);
            // flags is not passed on, so BASS_SAMPLE_FLOAT doesn't make a floating-point stream
            // here as it does in BASS.
            return Ok(Add(new PushStream(freq, chans, device)));
        }

        /// <summary>
        /// The microphone's WAV file must have the sample rate asked for; a mono file is doubled
        /// into every channel.
        /// </summary>
        public static int BASS_RecordStart(int freq, int chans, BASSFlag flags, RECORDPROC proc, IntPtr user)
        {
            if (!recordInitialized)
                return Fail(BASSError.BASS_ERROR_INIT, 0);
            var path = Environment.GetEnvironmentVariable("VOXMOD_MIC") ?? "mic.wav";
            if (!System.IO.File.Exists(path))
                return Fail(BASSError.BASS_ERROR_FILEOPEN, 0);
            var samples = Wav.Read(path, chans, out int fileFreq);
            if (samples == null)
                return Fail(BASSError.BASS_ERROR_FILEFORM, 0);
            if (fileFreq != freq)
                return Fail(BASSError.BASS_ERROR_FORMAT, 0);
            var recording = new Recording(samples, freq, chans, proc, user);
            Add(recording);
            recording.Start();
            return Ok(recording.Handle);
        }

        public static int BASS_StreamPutData(int handle, IntPtr buffer, int length)
        {
            var stream = Find<PushStream>(handle);
            if (stream == null)
                return Fail(BASSError.BASS_ERROR_HANDLE, -1);
            var data = new byte[length];
            System.Runtime.InteropServices.Marshal.Copy(buffer, data, 0, length);
            return Ok(stream.Put(data));
        }

        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            // Only push streams can be played in this stub and restart is ignored, whereas BASS
            // also plays recording channels.
            var stream = Find<PushStream>(handle);
            if (stream == null)
                return Fail(BASSError.BASS_ERROR_HANDLE, false);
            stream.Play();
            return Ok(true);
        }

        public static bool BASS_ChannelStop(int handle)
        {
            var channel = Find<Channel>(handle);
            if (channel == null)
                return Fail(BASSError.BASS_ERROR_HANDLE, false);
            channel.Stop();
            return Ok(true);
        }

        public static bool BASS_StreamFree(int handle)
        {
            var stream = Find<PushStream>(handle);
            if (stream == null)
                return Fail(BASSError.BASS_ERROR_HANDLE, false);
            stream.Stop();
            lock (channels)
            {
                channels.Remove(handle);
                foreach (var fx in stream.Chain)
                    effects.Remove(fx.Handle);
            }
            return Ok(true);
        }

        /// <summary>
        /// The effect starts with its parameter class's defaults; the stream runs its effects
        /// higher priority first, equal priorities in the order they were set.
        /// </summary>
        public static int BASS_ChannelSetFX(int handle, BASSFXType type, int priority)
        {
            var stream = Find<PushStream>(handle);
            if (stream == null)
                return Fail(BASSError.BASS_ERROR_HANDLE, 0);
            if (!Dsp.Parameters.TryGetValue(type, out var parameters))
                return Fail(BASSError.BASS_ERROR_ILLTYPE, 0);
            var fx = new Fx(stream, priority);
            fx.Set(Activator.CreateInstance(parameters));
            lock (channels)
            {
                fx.Handle = ++lastHandle;
                effects[fx.Handle] = fx;
            }
            stream.Insert(fx);
            return Ok(fx.Handle);
        }

        public static bool BASS_ChannelRemoveFX(int handle, int fx)
        {
            Fx? effect;
            lock (channels)
            {
                if (!effects.TryGetValue(fx, out effect) || effect.Stream.Handle != handle)
                    return Fail(BASSError.BASS_ERROR_HANDLE, false);
                effects.Remove(fx);
            }
            effect.Stream.Remove(effect);
            return Ok(true);
        }

        /// <summary>
        /// Parameters of another class than the effect's, or that its DSP can't take, are refused.
        /// </summary>
        public static bool BASS_FXSetParameters(int handle, object par)
        {
            Fx? effect;
            lock (channels)
                effects.TryGetValue(handle, out effect);
            if (effect == null)
                return Fail(BASSError.BASS_ERROR_HANDLE, false);
            if (par.GetType() != effect.Parameters.GetType())
                return Fail(BASSError.BASS_ERROR_ILLPARAM, false);
            try
            {
                effect.Set(par);
            }
            catch (Exception)
            {
                return Fail(BASSError.BASS_ERROR_ILLPARAM, false);
            }
            return Ok(true);
        }
    }
}
