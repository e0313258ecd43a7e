// Stand-in for Un4seen's BASS_FX add-on, which no registry serves, holding only the members that
// voxMod calls. Its effects run in the stand-in speaker (Devices.cs) through NWaves, but for the
// reverb, which NWaves lacks and is built here from its comb and all-pass filters. See README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using NWaves.Effects;
using NWaves.Filters;
using NWaves.Filters.Base;
using NWaves.Operations;
using NWaves.Signals.Builders;

namespace Un4seen.Bass.AddOn.Fx
{
    public static class BassFx
    {
        public static int BASS_FX_GetVersion() => 0x02040000;
    }

    public enum BASSBFXBQF
    {
        BASS_BFX_BQF_LOWPASS = 0,
        BASS_BFX_BQF_HIGHPASS = 1
    }

    /// <summary>
    /// The pitch ratio is fPitchShift with fSemitones added to it.
    /// </summary>
    public class BASS_BFX_PITCHSHIFT
    {
        public float fPitchShift = 1f;
        public float fSemitones;
        public int lFFTsize = 2048;
        public int lOsamp = 8;
    }

    /// <summary>
    /// fDelay is in seconds; bStereo, which swaps the channels' echoes, is not modelled.
    /// </summary>
    public class BASS_BFX_ECHO4
    {
        public float fDryMix;
        public float fWetMix;
        public float fFeedback;
        public float fDelay;
        public bool bStereo;
    }

    public class BASS_BFX_FREEVERB
    {
        public float fDryMix;
        public float fWetMix = 1f;
        public float fRoomSize = 0.5f;
        public float fDamp = 0.5f;
    }

    /// <summary>
    /// The delay sweeps between fMinSweep and fMaxSweep milliseconds at fRate milliseconds a
    /// second.
    /// </summary>
    public class BASS_BFX_CHORUS
    {
        public float fDryMix = 0.9f;
        public float fWetMix = 0.35f;
        public float fFeedback = 0.5f;
        public float fMinSweep = 1f;
        public float fMaxSweep = 25f;
        public float fRate = 10f;
    }

    public class BASS_BFX_DISTORTION
    {
        public float fDrive = 1f;
        public float fDryMix;
        public float fWetMix = 1f;
        public float fFeedback;
        public float fVolume = 1f;
    }

    /// <summary>
    /// fGain and fThreshold are in dB, fAttack and fRelease in milliseconds.
    /// </summary>
    public class BASS_BFX_COMPRESSOR2
    {
        public float fGain;
        public float fThreshold = -15f;
        public float fRatio = 3f;
        public float fAttack = 10f;
        public float fRelease = 200f;
    }

    public class BASS_BFX_BQF
    {
        public BASSBFXBQF lFilter;
        public float fCenter = 200f;
        public float fQ = 0.707f;
    }

    /// <summary>
    /// fBandwidth is in octaves and fGain in dB.
    /// </summary>
    public class BASS_BFX_PEAKEQ
    {
        public float fBandwidth = 1f;
        public float fCenter = 1000f;
        public float fGain;
    }

    /// <summary>
    /// The sound turns between the channels fRate times a second.
    /// </summary>
    public class BASS_BFX_ROTATE
    {
        public float fRate = 1f;
    }

    /// <summary>
    /// The phaser sweeps fRange octaves up from fFreq Hz, fRate times a second.
    /// </summary>
    public class BASS_BFX_PHASER
    {
        public float fDryMix = 0.5f;
        public float fWetMix = 0.5f;
        public float fRate = 1f;
        public float fRange = 4f;
        public float fFreq = 100f;
    }

    /// <summary>
    /// Makes the function that one channel's samples go through for a set of parameters.
    /// </summary>
    internal static class Dsp
    {
        public static readonly Dictionary<BASSFXType, Type> Parameters = new()
        {
            { BASSFXType.BASS_FX_BFX_PITCHSHIFT, typeof(BASS_BFX_PITCHSHIFT) },
            { BASSFXType.BASS_FX_BFX_ECHO4, typeof(BASS_BFX_ECHO4) },
            { BASSFXType.BASS_FX_BFX_FREEVERB, typeof(BASS_BFX_FREEVERB) },
            { BASSFXType.BASS_FX_BFX_CHORUS, typeof(BASS_BFX_CHORUS) },
            { BASSFXType.BASS_FX_BFX_DISTORTION, typeof(BASS_BFX_DISTORTION) },
            { BASSFXType.BASS_FX_BFX_COMPRESSOR2, typeof(BASS_BFX_COMPRESSOR2) },
            { BASSFXType.BASS_FX_BFX_BQF, typeof(BASS_BFX_BQF) },
            { BASSFXType.BASS_FX_BFX_PEAKEQ, typeof(BASS_BFX_PEAKEQ) },
            { BASSFXType.BASS_FX_BFX_ROTATE, typeof(BASS_BFX_ROTATE) },
            { BASSFXType.BASS_FX_BFX_PHASER, typeof(BASS_BFX_PHASER) }
        };

        public static Func<float, float> Create(object parameters, int channel, int freq)
        {
            switch (parameters)
            {
                case BASS_BFX_PITCHSHIFT p:
                    // NWaves' phase vocoder gives out 4π/3 times the level it takes in; BASS_FX's
                    // keeps the level.
                    var shifter = new PitchShiftVocoderEffect(freq, p.fPitchShift * Math.Pow(2, p.fSemitones / 12), p.lFFTsize, p.lFFTsize / p.lOsamp);
                    return x => shifter.Process(x) * 3 / (4 * (float)Math.PI);
                case BASS_BFX_ECHO4 p:
                    // BASS gives dry·x + wet·d, d being the delayed sum of x and fFeedback·d;
                    // NWaves mixes the input with that sum, so its mix is worked back from it.
                    if (p.fFeedback == 0)
                        return new DelayEffect(freq, p.fDelay, 1) { Wet = p.fWetMix, Dry = p.fDryMix - p.fWetMix }.Process;
                    return new EchoEffect(freq, p.fDelay, p.fFeedback) { Wet = p.fWetMix / p.fFeedback, Dry = p.fDryMix - p.fWetMix / p.fFeedback }.Process;
                case BASS_BFX_FREEVERB p:
                    return Reverb(p, freq);
                case BASS_BFX_CHORUS p:
                    var low = p.fMaxSweep > p.fMinSweep ? p.fMinSweep / p.fMaxSweep : 1;
                    var sweep = new TriangleWaveBuilder()
                        .SetParameter("low", low)
                        .SetParameter("high", 1)
                        .SetParameter("freq", low < 1 ? p.fRate / (2 * (p.fMaxSweep - p.fMinSweep)) : 0)
                        .SampledAt(freq);
                    return new FlangerEffect(freq, sweep, Math.Max(p.fMinSweep, p.fMaxSweep) / 1000, 1, p.fFeedback) { Wet = p.fWetMix, Dry = p.fDryMix }.Process;
                case BASS_BFX_DISTORTION p:
                    // Each step of fDrive drives the clipper 20 dB harder; fFeedback feeds the
                    // output back in.
                    var clipper = new DistortionEffect(DistortionMode.SoftClipping, 20 * p.fDrive, 0);
                    float last = 0;
                    return x => last = p.fVolume * (p.fDryMix * x + p.fWetMix * clipper.Process(x) + p.fFeedback * last);
                case BASS_BFX_COMPRESSOR2 p:
                    return new DynamicsProcessor(DynamicsMode.Compressor, freq, p.fThreshold, p.fRatio, p.fGain, p.fAttack / 1000, p.fRelease / 1000).Process;
                case BASS_BFX_BQF p when p.lFilter == BASSBFXBQF.BASS_BFX_BQF_HIGHPASS:
                    return new NWaves.Filters.BiQuad.HighPassFilter(p.fCenter / freq, p.fQ).Process;
                case BASS_BFX_BQF p:
                    return new NWaves.Filters.BiQuad.LowPassFilter(p.fCenter / freq, p.fQ).Process;
                case BASS_BFX_PEAKEQ p:
                    var q = 1 / (2 * Math.Sinh(Math.Log(2) / 2 * p.fBandwidth));
                    return new NWaves.Filters.BiQuad.PeakFilter(p.fCenter / freq, q, p.fGain).Process;
                case BASS_BFX_ROTATE p:
                    // The channels swell in turn, half a turn apart.
                    var turn = new SineBuilder()
                        .SetParameter("low", 0)
                        .SetParameter("high", 1)
                        .SetParameter("freq", p.fRate)
                        .SetParameter("phase", channel * Math.PI)
                        .SampledAt(freq);
                    return new TremoloEffect(turn, 1).Process;
                case BASS_BFX_PHASER p:
                    return new PhaserEffect(freq, p.fRate, p.fFreq, p.fFreq * (float)Math.Pow(2, p.fRange)) { Wet = p.fWetMix, Dry = p.fDryMix }.Process;
                default:
                    throw new ArgumentException("No such effect", nameof(parameters));
            }
        }

        /// <summary>
        /// Four feedback combs, whose feedback grows with the room's size, into two all-passes and
        /// a low-pass that fDamp lowers.
        /// </summary>
        private static Func<float, float> Reverb(BASS_BFX_FREEVERB p, int freq)
        {
            var feedback = 0.7 + 0.28 * p.fRoomSize;
            var combs = new[] { 1116, 1188, 1277, 1356 }
                .Select(m => new CombFeedbackFilter(m * freq / 44100, 1 - feedback, -feedback))
                .ToArray();
            var tail = new FilterChain(new IOnlineFilter[]
            {
                new CombFeedforwardFilter(556 * freq / 44100, -0.5, 1, false),
                new CombFeedbackFilter(556 * freq / 44100, 1, -0.5),
                new CombFeedforwardFilter(441 * freq / 44100, -0.5, 1, false),
                new CombFeedbackFilter(441 * freq / 44100, 1, -0.5),
                new NWaves.Filters.OnePole.LowPassFilter(0.5 - 0.45 * p.fDamp)
            });
            return x => p.fDryMix * x + p.fWetMix * tail.Process(combs.Sum(comb => comb.Process(x)));
        }
    }
}
