/*
 * Defines voice effects that attach zero, one or two BASS_FX stages to a BASS channel. Every
 * tunable value comes from EffectConfig under a section key equal to the effect's Name, or that
 * name with 2 appended for a second stage. Each single-stage effect returns its new FX handle
 * through effectHandle, while the two-stage effects keep their handles in locals. Values are read
 * only when ApplyEffect runs, so EffectConfig.Load must come first, and a later Load affects only
 * effects applied after it. Without a loaded entry, every parameter is 0.5, the default of
 * EffectConfig.Get.
 */
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Fx;

namespace voxMod_Fm
{
    /// <summary>
    /// In every subclass, Name doubles as the EffectConfig section key. ApplyEffect changes the
    /// sound by attaching FX to a live channel, and Process receives a byte buffer together with
    /// its valid length.
    /// </summary>
    public abstract class VoiceEffect
    {
        public abstract string Name { get; }
        /// <summary>
        /// channel is a BASS channel handle. effectHandle is passed by ref so an implementation can
        /// hand back the FX handle it created, or leave the caller's value as it was.
        /// </summary>
        public abstract void ApplyEffect(int channel, ref int effectHandle);
        /// <summary>
        /// Every implementation here returns the input array itself and ignores length, so audio is
        /// changed only by the FX stages that ApplyEffect attaches.
        /// </summary>
        public abstract byte[] Process(byte[] input, int length);
    }

    public class NormalVoiceEffect : VoiceEffect
    {
        public override string Name => "Normal";
        /// <summary>
        /// Adds no stage and leaves effectHandle exactly as the caller passed it.
        /// </summary>
        public override void ApplyEffect(int channel, ref int effectHandle) { }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class RobotVoiceEffect : VoiceEffect
    {
        public override string Name => "Robot";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Priority 0 places this stage after any priority-1 effects on the same channel, since
            // BASS runs higher priorities first. A returned handle of 0 means BASS could not add
            // the FX, and then the parameter step is skipped.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PITCHSHIFT, 0);
            if (effectHandle != 0)
            {
                // FFT size 2048 and oversampling 8 are fixed here rather than read from config.
                // Both pitch values become 0.5 when the Robot section lacks them.
                var parameters = new BASS_BFX_PITCHSHIFT
                {
                    fPitchShift = EffectConfig.Get("Robot", "fPitchShift"),
                    fSemitones = EffectConfig.Get("Robot", "fSemitones"),
                    lFFTsize = 2048,
                    lOsamp = 8
                };
                // If BASS rejects the parameters, the stage is removed from the channel and
                // effectHandle is reset to 0. The caller then holds no handle to a removed stage,
                // and 0 signals that no Robot stage is active.
                if (!Bass.BASS_FXSetParameters(effectHandle, parameters))
                {
                    Bass.BASS_ChannelRemoveFX(channel, effectHandle);
                    effectHandle = 0;
                }
            }

        }
        public override byte[] Process(byte[] input, int length) => input;
        }

    public class AlienVoiceEffect : VoiceEffect
    {
        public override string Name => "Alien";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Only fPitchShift is read from config; the other pitch-shift fields keep the values
            // the BASS_BFX_PITCHSHIFT object starts with.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PITCHSHIFT, 1);
            var parameters = new BASS_BFX_PITCHSHIFT
            {
                fPitchShift = EffectConfig.Get("Alien", "fPitchShift")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class DeepVoiceEffect : VoiceEffect
    {
        public override string Name => "Deep Voice";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Same single pitch-shift stage as Alien, so how deep the voice sounds depends
            // entirely on the Deep Voice fPitchShift value.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PITCHSHIFT, 1);
            var parameters = new BASS_BFX_PITCHSHIFT
            {
                fPitchShift = EffectConfig.Get("Deep Voice", "fPitchShift")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class HighVoiceEffect : VoiceEffect
    {
        public override string Name => "High-pitched";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // The direction and size of the shift come only from fPitchShift in the High-pitched
            // section; with no entry, the value is 0.5.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PITCHSHIFT, 1);
            var parameters = new BASS_BFX_PITCHSHIFT
            {
                fPitchShift = EffectConfig.Get("High-pitched", "fPitchShift")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class EchoVoiceEffect : VoiceEffect
    {
        public override string Name => "Echo";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Dry mix, wet mix, feedback and delay all come from the Echo section; a missing
            // section yields 0.5 for all four alike.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_ECHO4, 1);
            var parameters = new BASS_BFX_ECHO4
            {
                fDryMix = EffectConfig.Get("Echo", "fDryMix"),
                fWetMix = EffectConfig.Get("Echo", "fWetMix"),
                fFeedback = EffectConfig.Get("Echo", "fFeedback"),
                fDelay = EffectConfig.Get("Echo", "fDelay")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class ReverbEffect : VoiceEffect
    {
        public override string Name => "Reverberation";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // The same FREEVERB stage type as Stadium and Giant use, but here it is the only
            // stage, and its handle is returned.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_FREEVERB, 1);
            var parameters = new BASS_BFX_FREEVERB
            {
                fDryMix = EffectConfig.Get("Reverberation", "fDryMix"),
                fWetMix = EffectConfig.Get("Reverberation", "fWetMix"),
                fRoomSize = EffectConfig.Get("Reverberation", "fRoomSize"),
                fDamp = EffectConfig.Get("Reverberation", "fDamp")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class ChorusEffect : VoiceEffect
    {
        public override string Name => "Chorus";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Only dry mix, wet mix and rate are configurable. Feedback and the sweep range keep
            // the BASS_BFX_CHORUS object's initial values, whereas Harmoniseur and Flanger set all
            // six fields.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_CHORUS, 1);
            var parameters = new BASS_BFX_CHORUS
            {
                fDryMix = EffectConfig.Get("Chorus", "fDryMix"),
                fWetMix = EffectConfig.Get("Chorus", "fWetMix"),
                fRate = EffectConfig.Get("Chorus", "fRate")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class DistortionEffect : VoiceEffect
    {
        /// <summary>
        /// Name and config key are both spelled Distorsion, so the JSON section must use that exact
        /// spelling for its values to be picked up.
        /// </summary>
        public override string Name => "Distorsion";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Only feedback and volume are read; drive, dry mix and wet mix keep their initial
            // values, while Démon2 reads all five fields.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_DISTORTION, 1);
            var parameters = new BASS_BFX_DISTORTION
            {
                fFeedback = EffectConfig.Get("Distorsion", "fFeedback"),
                fVolume = EffectConfig.Get("Distorsion", "fVolume")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class RadioEffect : VoiceEffect
    {
        public override string Name => "Radio";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Uses the compressor stage with only fGain taken from config. Every other compressor
            // field keeps its initial value, which is what separates Radio from Compresseur on the
            // same stage type.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_COMPRESSOR2, 1);
            var parameters = new BASS_BFX_COMPRESSOR2
            {
                fGain = EffectConfig.Get("Radio", "fGain")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class TelephoneEffect : VoiceEffect
    {
        public override string Name => "Phone";

        

        /// <summary>
        /// Adds two BQF stages at priority 0: a high-pass from the Phone section and a low-pass
        /// from Phone2. When Phone's centre lies below Phone2's, only the band between the two
        /// centres passes. effectHandle is not written.
        /// </summary>
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            /* PhoneFilter */
            var highPassFilterHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_BQF, 0);
            var highPassFilterParameters = new BASS_BFX_BQF
            {
                lFilter = BASSBFXBQF.BASS_BFX_BQF_HIGHPASS,
                fCenter = EffectConfig.Get("Phone", "fCenter"),
                fQ = EffectConfig.Get("Phone", "fQ")
            };
            Bass.BASS_FXSetParameters(highPassFilterHandle, highPassFilterParameters);

            /* PhoneFilter2 */
            var lowPassFilterHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_BQF, 0);
            // Because the low-pass reads Phone2, the upper edge of the band is configured
            // separately from the lower edge set in Phone.
            var lowPassFilterParameters = new BASS_BFX_BQF
            {
                lFilter = BASSBFXBQF.BASS_BFX_BQF_LOWPASS,
                fCenter = EffectConfig.Get("Phone2", "fCenter"),
                fQ = EffectConfig.Get("Phone2", "fQ")
            };
            Bass.BASS_FXSetParameters(lowPassFilterHandle, lowPassFilterParameters);

        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class StadiumEffect : VoiceEffect
    {
        public override string Name => "Stadium";
        /// <summary>
        /// Adds a FREEVERB stage from the Stadium section and an ECHO4 stage from Stadium2, both at
        /// priority 0. Both handles stay in locals, and effectHandle is not written.
        /// </summary>
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            /* StadiumReverb */
            var reverbHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_FREEVERB, 0);
            var reverbParameters = new BASS_BFX_FREEVERB
            {
                fDryMix = EffectConfig.Get("Stadium", "fDryMix"),
                fWetMix = EffectConfig.Get("Stadium", "fWetMix"),
                fRoomSize = EffectConfig.Get("Stadium", "fRoomSize"),
                fDamp = EffectConfig.Get("Stadium", "fDamp")
            };
            Bass.BASS_FXSetParameters(reverbHandle, reverbParameters);

            /* StadiumEcho */
            var echoHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_ECHO4, 0);
            // bStereo is set in code because EffectConfig.Get returns only floats, so the config
            // file cannot express it.
            var echoParameters = new BASS_BFX_ECHO4
            {
                fDryMix = EffectConfig.Get("Stadium2", "fDryMix"),
                fWetMix = EffectConfig.Get("Stadium2", "fWetMix"),
                fFeedback = EffectConfig.Get("Stadium2", "fFeedback"),
                fDelay = EffectConfig.Get("Stadium2", "fDelay"),
                bStereo = true
            };
            Bass.BASS_FXSetParameters(echoHandle, echoParameters);

        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class HarmonizerEffect : VoiceEffect
    {
        public override string Name => "Harmoniseur";
        /// <summary>
        /// A wide, fast sweep of the chorus delay adds voices pitched off the original.
        /// </summary>
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // All six chorus fields come from the Harmoniseur section. With none present, each
            // field is 0.5, so minimum and maximum sweep coincide and the sweep collapses to a
            // fixed delay.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_CHORUS, 1);
            var parameters = new BASS_BFX_CHORUS
            {
                fDryMix = EffectConfig.Get("Harmoniseur", "fDryMix"),
                fWetMix = EffectConfig.Get("Harmoniseur", "fWetMix"),
                fFeedback = EffectConfig.Get("Harmoniseur", "fFeedback"),
                fMinSweep = EffectConfig.Get("Harmoniseur", "fMinSweep"),
                fMaxSweep = EffectConfig.Get("Harmoniseur", "fMaxSweep"),
                fRate = EffectConfig.Get("Harmoniseur", "fRate")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class VocoderEffect : VoiceEffect
    {
        public override string Name => "Vocodeur";
        /// <summary>
        /// A pitch shifter and then a short resonating delay, with the "Vocodeur" and "Vocodeur2"
        /// sections; effectHandle stays untouched.
        /// </summary>
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            /* VocoderPitch */
            var pitchHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PITCHSHIFT, 0);
            // Unlike the pitch stages in Démon and Giant, this one reads fSemitones as well as
            // fPitchShift.
            var pitchParameters = new BASS_BFX_PITCHSHIFT
            {
                fPitchShift = EffectConfig.Get("Vocodeur", "fPitchShift"),
                fSemitones = EffectConfig.Get("Vocodeur", "fSemitones")
            };
            Bass.BASS_FXSetParameters(pitchHandle, pitchParameters);

            /* VocoderResonance */
            var resonanceHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_CHORUS, 0);
            // The resonance stage is a chorus fed from Vocodeur2 with all six chorus fields, the
            // same set that Harmoniseur and Flanger read.
            var resonanceParameters = new BASS_BFX_CHORUS
            {
                fDryMix = EffectConfig.Get("Vocodeur2", "fDryMix"),
                fWetMix = EffectConfig.Get("Vocodeur2", "fWetMix"),
                fFeedback = EffectConfig.Get("Vocodeur2", "fFeedback"),
                fMinSweep = EffectConfig.Get("Vocodeur2", "fMinSweep"),
                fMaxSweep = EffectConfig.Get("Vocodeur2", "fMaxSweep"),
                fRate = EffectConfig.Get("Vocodeur2", "fRate")
            };
            Bass.BASS_FXSetParameters(resonanceHandle, resonanceParameters);

        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class TremoloEffect : VoiceEffect
    {
        public override string Name => "Tremolo";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Uses the ROTATE stage with only fRate configurable; a missing Tremolo entry gives a
            // rate of 0.5.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_ROTATE, 1);
            var parameters = new BASS_BFX_ROTATE
            {
                fRate = EffectConfig.Get("Tremolo", "fRate")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class FlangerEffect : VoiceEffect
    {
        public override string Name => "Flanger";
        /// <summary>
        /// A short, slow sweep of the chorus delay, as BASS_FX's flanger preset.
        /// </summary>
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Reads the same six chorus fields as Harmoniseur, so the two effects differ only in
            // the values stored under their sections.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_CHORUS, 1);
            var parameters = new BASS_BFX_CHORUS
            {
                fDryMix = EffectConfig.Get("Flanger", "fDryMix"),
                fWetMix = EffectConfig.Get("Flanger", "fWetMix"),
                fFeedback = EffectConfig.Get("Flanger", "fFeedback"),
                fMinSweep = EffectConfig.Get("Flanger", "fMinSweep"),
                fMaxSweep = EffectConfig.Get("Flanger", "fMaxSweep"),
                fRate = EffectConfig.Get("Flanger", "fRate")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class PhaserEffect : VoiceEffect
    {
        public override string Name => "Phaser";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Dry mix, wet mix, rate, range and frequency come from config; any phaser field not
            // listed here keeps its initial value.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PHASER, 1);
            var parameters = new BASS_BFX_PHASER
            {
                fDryMix = EffectConfig.Get("Phaser", "fDryMix"),
                fWetMix = EffectConfig.Get("Phaser", "fWetMix"),
                fRate = EffectConfig.Get("Phaser", "fRate"),
                fRange = EffectConfig.Get("Phaser", "fRange"),
                fFreq = EffectConfig.Get("Phaser", "fFreq")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class AutoTuneEffect : VoiceEffect
    {
        public override string Name => "Auto-Tune";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Uses the same stage type and the same two fields as Pitch Shift, so the two effects
            // differ only in their config section.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PITCHSHIFT, 1);
            var parameters = new BASS_BFX_PITCHSHIFT
            {
                fPitchShift = EffectConfig.Get("Auto-Tune", "fPitchShift"),
                fSemitones = EffectConfig.Get("Auto-Tune", "fSemitones")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class DemonEffect : VoiceEffect
    {
        public override string Name => "Démon";
        /// <summary>
        /// The voice is lowered and then distorted, with the "Démon" and "Démon2" sections;
        /// effectHandle stays untouched.
        /// </summary>
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            /* DemonPitch */
            var pitchHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PITCHSHIFT, 0);
            // Pitch comes from Démon, and drive, dry mix, wet mix, feedback and volume from
            // Démon2. Both keys carry the accented letter exactly as written.
            var pitchParameters = new BASS_BFX_PITCHSHIFT
            {
                fPitchShift = EffectConfig.Get("Démon", "fPitchShift")
            };
            Bass.BASS_FXSetParameters(pitchHandle, pitchParameters);

            /* DemonDistortion */
            var distortionHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_DISTORTION, 0);
            var distortionParameters = new BASS_BFX_DISTORTION
            {
                fDrive = EffectConfig.Get("Démon2", "fDrive"),
                fDryMix = EffectConfig.Get("Démon2", "fDryMix"),
                fWetMix = EffectConfig.Get("Démon2", "fWetMix"),
                fFeedback = EffectConfig.Get("Démon2", "fFeedback"),
                fVolume = EffectConfig.Get("Démon2", "fVolume")
            };
            Bass.BASS_FXSetParameters(distortionHandle, distortionParameters);

        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class BabyEffect : VoiceEffect
    {
        public override string Name => "Baby";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // A single pitch stage from the Baby section whose handle is returned, unlike Giant's
            // pitch stage, which stays local.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PITCHSHIFT, 1);
            var parameters = new BASS_BFX_PITCHSHIFT
            {
                fPitchShift = EffectConfig.Get("Baby", "fPitchShift")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class GiantEffect : VoiceEffect
    {
        public override string Name => "Giant";
        /// <summary>
        /// The voice is lowered and then given a large room, with the "Giant" and "Giant2" sections;
        /// effectHandle stays untouched.
        /// </summary>
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            /* GiantPitch */
            var pitchHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PITCHSHIFT, 0);
            var pitchParameters = new BASS_BFX_PITCHSHIFT
            {
                fPitchShift = EffectConfig.Get("Giant", "fPitchShift")
            };
            Bass.BASS_FXSetParameters(pitchHandle, pitchParameters);

            /* GiantReverb */
            var reverbHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_FREEVERB, 0);
            // Reverb values come from Giant2, using the same four FREEVERB fields that
            // Reverberation and Stadium read.
            var reverbParameters = new BASS_BFX_FREEVERB
            {
                fDryMix = EffectConfig.Get("Giant2", "fDryMix"),
                fWetMix = EffectConfig.Get("Giant2", "fWetMix"),
                fRoomSize = EffectConfig.Get("Giant2", "fRoomSize"),
                fDamp = EffectConfig.Get("Giant2", "fDamp")
            };
            Bass.BASS_FXSetParameters(reverbHandle, reverbParameters);

        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class CompressorEffect : VoiceEffect
    {
        public override string Name => "Compresseur";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Gain, threshold, ratio, attack and release all come from Compresseur, whereas Radio
            // reads only fGain on the same stage type.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_COMPRESSOR2, 1);
            var parameters = new BASS_BFX_COMPRESSOR2
            {
                fGain = EffectConfig.Get("Compresseur", "fGain"),
                fThreshold = EffectConfig.Get("Compresseur", "fThreshold"),
                fRatio = EffectConfig.Get("Compresseur", "fRatio"),
                fAttack = EffectConfig.Get("Compresseur", "fAttack"),
                fRelease = EffectConfig.Get("Compresseur", "fRelease")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class PitchShiftEffect : VoiceEffect
    {
        public override string Name => "Pitch Shift";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // If several effects share a channel, priority 1 runs this stage before priority-0
            // stages such as Robot's or those of the two-stage effects.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PITCHSHIFT, 1);
            var parameters = new BASS_BFX_PITCHSHIFT
            {
                fPitchShift = EffectConfig.Get("Pitch Shift", "fPitchShift"),
                fSemitones = EffectConfig.Get("Pitch Shift", "fSemitones")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class LowPassEffect : VoiceEffect
    {
        public override string Name => "Low Pass";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // The low-pass shape is fixed in code through lFilter; only the centre frequency and Q
            // come from the Low Pass section.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_BQF, 1);
            var parameters = new BASS_BFX_BQF
            {
                lFilter = BASSBFXBQF.BASS_BFX_BQF_LOWPASS,
                fCenter = EffectConfig.Get("Low Pass", "fCenter"),
                fQ = EffectConfig.Get("Low Pass", "fQ")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class HighPassEffect : VoiceEffect
    {
        public override string Name => "High Pass";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // The same BQF stage as Low Pass with the filter kind switched to high-pass; Telephone
            // chains these two kinds.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_BQF, 1);
            var parameters = new BASS_BFX_BQF
            {
                lFilter = BASSBFXBQF.BASS_BFX_BQF_HIGHPASS,
                fCenter = EffectConfig.Get("High Pass", "fCenter"),
                fQ = EffectConfig.Get("High Pass", "fQ")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class DelayEffect : VoiceEffect
    {
        public override string Name => "Delay";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // Uses the same ECHO4 stage and the same four fields as Echo, so Delay and Echo differ
            // only in their section values.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_ECHO4, 1);
            var parameters = new BASS_BFX_ECHO4
            {
                fDryMix = EffectConfig.Get("Delay", "fDryMix"),
                fWetMix = EffectConfig.Get("Delay", "fWetMix"),
                fFeedback = EffectConfig.Get("Delay", "fFeedback"),
                fDelay = EffectConfig.Get("Delay", "fDelay")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }

    public class ParametricEQEffect : VoiceEffect
    {
        public override string Name => "Parametric EQ";
        public override void ApplyEffect(int channel, ref int effectHandle)
        {
            // A peaking EQ whose centre, bandwidth and gain all come from config; if the section
            // is missing, all three are 0.5.
            effectHandle = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PEAKEQ, 1);
            var parameters = new BASS_BFX_PEAKEQ
            {
                fCenter = EffectConfig.Get("Parametric EQ", "fCenter"),
                fBandwidth = EffectConfig.Get("Parametric EQ", "fBandwidth"),
                fGain = EffectConfig.Get("Parametric EQ", "fGain")
            };
            Bass.BASS_FXSetParameters(effectHandle, parameters);
        }
        public override byte[] Process(byte[] input, int length) => input;
    }
}
